/*
 * Tracks level-one quiz progress. Question panels call UpdateScore for correct answers and
 * NumAnswered for wrong ones, and both add to QuestionsAnswered. Each call then checks whether
 * five answers have been given. If so, the level's completion is sent to StatsManager and the
 * configured objects are switched off and on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public GameObject[] objectsToDeactivate;
    public GameObject[] objectsToActivate;
    private int playerScore;
    private int QuestionsAnswered;
    public GameObject StartPanel;
    public StatsManager StatsManager;
    public Text feedbackText;
    void Start()
    {
        playerScore = 0;  
        // A zero update only runs the unlock check, which cannot pass while the answer count is
        // zero.
        UpdateScore(0);
        QuestionsAnswered = 0;
        StartPanel.SetActive(true);
        if (StatsManager.Instance != null)
        {
            StatsManager = StatsManager.Instance;
        }
    }

    public void UpdateScore(int points)
    {
        playerScore += points;  
        // Points are also added to the answer count, so at one point per correct answer, three
        // right and two wrong give 5 and unlock the level.
        QuestionsAnswered += points;
        CheckUnlockLevel();
    }

    public void NumAnswered()
    {
        QuestionsAnswered++;
        CheckUnlockLevel();
    }
    private void CheckUnlockLevel() 
    {
        // The check also passes on every later answer, so each answer after the fifth repeats the
        // unlock.
        if (QuestionsAnswered >= 5)
        {
            UnlockLevel2();
        }
    }

    private void UnlockLevel2()
    {
        ShowFeedback("Level 2 Unlocked!");
        StatsManager.CompleteLevel(0, 0f, QuestionsAnswered, playerScore, 0, 1);
        foreach (GameObject obj in objectsToDeactivate)
        {
            if (obj != null)
            {
                obj.SetActive(false);
                Debug.Log($"{obj.name} deactivated.");
            }
        }

        foreach (GameObject obj in objectsToActivate)
        {
            if (obj != null)
            {
                obj.SetActive(true);
                Debug.Log($"{obj.name} activated.");
            }
        }
    }
    private void ShowFeedback(string message)
    {
        feedbackText.text = message;
        feedbackText.gameObject.SetActive(true);
        StartCoroutine(HideFeedbackAfterDelay(2f));
    }

    private IEnumerator HideFeedbackAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        feedbackText.gameObject.SetActive(false);
    }
}
