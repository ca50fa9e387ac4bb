/*
 * Handles answer buttons for a level-three quiz. Each click reports the result to the
 * LVLThreeController, shows CORRECT or INCORRECT for two seconds, and disables the clicked button
 * so it can't be answered twice.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;

public class QuizButton : MonoBehaviour
{
    public LVLThreeController gameController;  
    public TextMeshProUGUI feedbackText;
    public int pointsForCorrectAnswer = 1;  // Points to add on correct answer

    // These are called when buttons are clicked
    public void OnCorrectButton(Button button)
    {
        OnQuestionAnswered(true, button);
    }

    public void OnIncorrectButton(Button button)
    {
        OnQuestionAnswered(false, button);
    }

    public void DisableButton(Button button)
    {
        if (button != null)
        {
            button.interactable = false; 
        }
    }

    private void OnQuestionAnswered(bool userAnswer, Button button)
    {
        if (userAnswer)
        {
            // A correct answer goes through UpdateScore with pointsForCorrectAnswer, while a wrong
            // one calls NumAnswered instead.
            gameController.UpdateScore(pointsForCorrectAnswer);
            ShowFeedback("CORRECT!");
        }
        else
        {
            gameController.NumAnswered();
            ShowFeedback("INCORRECT!");
        }

        // Disable the button after an answer is selected
        DisableButton(button);
    }

    private void ShowFeedback(string message)
    {
        feedbackText.text = message;
        feedbackText.gameObject.SetActive(true);  
        // Each call starts its own hide timer, so a second answer within two seconds is hidden
        // early by the first timer.
        StartCoroutine(HideFeedbackAfterDelay(2f));
    }

    private IEnumerator HideFeedbackAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);  
        feedbackText.gameObject.SetActive(false);  // Hide feedback after the delay
    }
}
