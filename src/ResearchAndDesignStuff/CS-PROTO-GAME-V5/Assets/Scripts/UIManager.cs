/*
 * Forwards menu button clicks to the scene's LevelManager, logging an error when none is found.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    public Button nextLevelButton;
    public Button returnToMenu;
    private LevelManager levelManager;

    private void Start()
    {
        levelManager = FindObjectOfType<LevelManager>();
    }

    public void OnNextLevelButtonClicked()
    {
        // The next-level click searches for a LevelManager on every call, while ReturnToMenu uses
        // the one cached in Start.
        LevelManager manager = FindObjectOfType<LevelManager>();
        if (manager != null)
        {
            manager.MoveOntoNextLevel();
        }
        else
        {
            Debug.LogError("LevelManager not found!");
        }
    }

    public void ReturnToMenu()
    {
        if (levelManager != null)
        {
            levelManager.LeaveLevelButton();
        }
        else
        {
            Debug.LogError("LevelManager not found!");
        }
    }
}
