/*
 * Moves the player between four level scenes and a main menu, using completion flags kept in
 * StatsManager.gameStats. Finishing a level marks the active scene complete, saves, and loads the
 * earliest level that is not yet complete but whose predecessor is. The menu buttons load a level
 * only when the previous one is complete. On the main menu scene, a special object is shown once
 * all four flags are set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public string levelOneScene = "LevelOne";
    public string levelTwoScene = "LevelTwo";
    public string levelThreeScene = "LevelThree";
    public string levelFourScene = "LevelFour";
    public string mainMenuScene = "MainMenu";
    private StatsManager statsManager;
    public GameObject specialGameObject;

    void Start()
    {
        // StatsManager is looked up once here, and every method that reads or saves stats relies
        // on this reference.
        statsManager = FindObjectOfType<StatsManager>();

        if (SceneManager.GetActiveScene().name == mainMenuScene)
        {
            CheckAllLevelsCompleted(); 
        }
    }

    public void MoveOntoNextLevel()
    {
        // Marking the current scene first is what lets the branches below choose the next level.
        SaveLevelCompletion();
        statsManager.SaveStats();
        GameStats gameStats = statsManager.gameStats;
        // From LevelTwo, flags one and two are set and flag three is not, so the second branch
        // loads LevelThree.
        if (gameStats.levelOneCompleted && !gameStats.levelTwoCompleted)
        {
            SceneManager.LoadScene(levelTwoScene);
        }
        else if (gameStats.levelTwoCompleted && !gameStats.levelThreeCompleted)
        {
            SceneManager.LoadScene(levelThreeScene);
        }
        else if (gameStats.levelThreeCompleted && !gameStats.levelFourCompleted)
        {
            SceneManager.LoadScene(levelFourScene);
        }
        else
        {
            // When all four levels are done, or no branch matches, this returns to the menu.
            SceneManager.LoadScene(mainMenuScene);
        }
        // LoadScene finishes on a later frame, so this save still runs before the scene changes.
        statsManager.SaveStats();
    }

    private void SaveLevelCompletion()
    {
        string currentSceneName = SceneManager.GetActiveScene().name;
        // A scene whose name matches none of the four changes no flag but is still saved.
        if (currentSceneName == levelOneScene)
        {
            statsManager.gameStats.levelOneCompleted = true;
        }
        else if (currentSceneName == levelTwoScene)
        {
            statsManager.gameStats.levelTwoCompleted = true;
        }
        else if (currentSceneName == levelThreeScene)
        {
            statsManager.gameStats.levelThreeCompleted = true;
        }
        else if (currentSceneName == levelFourScene)
        {
            statsManager.gameStats.levelFourCompleted = true;
        }
        statsManager.SaveStats();
    }

    public void LeaveLevelButton()
    {
        SceneManager.LoadScene(mainMenuScene);
    }

   
    private void CheckAllLevelsCompleted()
    {
        GameStats gameStats = statsManager.gameStats;
        if (gameStats.levelOneCompleted && gameStats.levelTwoCompleted && gameStats.levelThreeCompleted && gameStats.levelFourCompleted)
        {
            if (specialGameObject != null)
            {
                specialGameObject.SetActive(true);
            }
        }
    }

    public void StartGameFromMainMenu()
    {
        GameStats gameStats = statsManager.gameStats;
        // When all four levels are complete, no scene is loaded.
        if (!gameStats.levelOneCompleted)
        {
            SceneManager.LoadScene(levelOneScene);
        }
        else if (!gameStats.levelTwoCompleted)
        {
            SceneManager.LoadScene(levelTwoScene);
        }
        else if (!gameStats.levelThreeCompleted)
        {
            SceneManager.LoadScene(levelThreeScene);
        }
        else if (!gameStats.levelFourCompleted)
        {
            SceneManager.LoadScene(levelFourScene);
        }
    }

    public void LoadLevelOne()
    {
        SceneManager.LoadScene(levelOneScene);
    }

    public void LoadLevelTwo()
    {
        // Each later level opens only when the flag of the level before it is set.
        if (statsManager.gameStats.levelOneCompleted)
        {
            SceneManager.LoadScene(levelTwoScene);
        }
        else
        {
            Debug.Log("Level 2 is locked. Complete Level 1 first!");
        }
    }

    public void LoadLevelThree()
    {
        if (statsManager.gameStats.levelTwoCompleted)
        {
            SceneManager.LoadScene(levelThreeScene);
        }
        else
        {
            Debug.Log("Level 3 is locked. Complete Level 2 first!");
        }
    }

    public void LoadLevelFour()
    {
        if (statsManager.gameStats.levelThreeCompleted)
        {
            SceneManager.LoadScene(levelFourScene);
        }
        else
        {
            Debug.Log("Level 4 is locked. Complete Level 3 first!");
        }
    }
    public void ExitApplication()
    {
        Application.Quit();
    }
}
