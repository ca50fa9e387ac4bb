/*
 * Runs a quiz as a series of panels shown one at a time. Each answer button adds to Correct or
 * Incorrect and shows feedback for two seconds. It then hides the current panel and opens the
 * next. After the last panel it writes a summary that combines these tallies with totals from
 * StatsManager. The answered flag blocks further clicks until the feedback delay finishes.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class FinalQuizController : MonoBehaviour
{
    public int Correct = 0;
    public int Incorrect = 0;
    public GameObject[] Panels;
    public TextMeshProUGUI feedbackText;
    public TextMeshProUGUI finalStatsText;

    private int currentPanelIndex = 0;
    private bool answered;
    private StatsManager statsManager;

    void Start()
    {
        statsManager = StatsManager.Instance;
        // With an empty panel array, nothing is shown at start.
        if (Panels.Length > 0)
        {
            Panels[currentPanelIndex].SetActive(true);
        }
    }

    public void OnCorrectButton() 
    {
        OnQuestionAnswered(true);
    }

    public void OnIncorrectButton() 
    {
        OnQuestionAnswered(false);
    }

    private void OnQuestionAnswered(bool userAnswer)
    {
        // Clicks during the two-second feedback window are ignored, so each panel is counted only
        // once.
        if (answered)
        {
            return;
        }
        answered = true;
        if (userAnswer)
        {
            Correct++; 
            ShowFeedback("CORRECT!");
        }
        else
        {
            Incorrect++;
            ShowFeedback("INCORRECT!");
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
        // The lock is cleared just before advancing, so the next panel accepts exactly one answer.
        answered = false;
        MoveOntoNextPanel();
    }

    private void MoveOntoNextPanel() 
    {
        Panels[currentPanelIndex].SetActive(false);

        currentPanelIndex++;

    
        // With three panels, the third answer raises the index to 3, and the summary replaces the
        // panel.
        if (currentPanelIndex < Panels.Length)
        {
            Panels[currentPanelIndex].SetActive(true); 
        }
        else
        {
            ShowFinalStats();
        }
    }

    private void ShowFinalStats()
    {
        if (statsManager == null)
        {
            Debug.LogError("StatsManager is not found!");
            // Without a StatsManager, only the two local tallies are shown, for example " 4 / 1 ".
            finalStatsText.text = " " + Correct + " / " + Incorrect + " ";
            return;
        }

        GameStats gameStats = statsManager.gameStats;

        string statsDisplayed = "Quiz Completed!\n\n";
        statsDisplayed += $"Correct Answers: {Correct}\n";
        statsDisplayed += $"Incorrect Answers: {Incorrect}\n\n";
        statsDisplayed += $"Total Score: {gameStats.totalScore}\n";
        statsDisplayed += $"Questions Answered: {gameStats.totalQuestionsAnswered}\n";
        statsDisplayed += $"Questions Correct: {gameStats.questionsCorrect}\n";
        statsDisplayed += $"Hackers Reached: {gameStats.hackersReachedServerRoom}\n\n";

        if (finalStatsText != null)
        {
            finalStatsText.text = statsDisplayed;
            finalStatsText.gameObject.SetActive(true);
        }
    }
}
