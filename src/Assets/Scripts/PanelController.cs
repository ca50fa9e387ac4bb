/*
 * Drives a single level-one question panel. Each time it is enabled, it resets to panelA, hides
 * the feedback and accepts one answer. The answer is reported to GameController and feedback shows
 * for two seconds. The whole panel then closes and player movement is re-enabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PanelController : MonoBehaviour
{
    public GameObject panelA;
    public GameObject panelB;
    public GameObject ParentPanel;
    public GameObject door;
    public GameController gameController;
    public int pointsForCorrectAnswer = 1;
    private bool correctAnswer; 
    private bool answered;
    public Text feedbackText;
    public PlayerMovement playerMovement;
    void Awake()
    {
        // The PlayerMovement found in the scene replaces any Inspector reference on Awake.
        playerMovement = FindObjectOfType<PlayerMovement>();
    }
    public void OnEnable()
    {
        panelA.SetActive(true); 
        panelB.SetActive(false); 
        feedbackText.gameObject.SetActive(false);
        // Resetting the flag here lets a reopened panel be answered again.
        answered = false;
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
        if (answered)
        {
            return;
        }
        answered = true;
        if (userAnswer)
        {
            // A correct answer adds pointsForCorrectAnswer to both the score and the answer count,
            // while a wrong one adds only one answer.
            gameController.UpdateScore(pointsForCorrectAnswer);
            ShowFeedback("CORRECT!");
        }
        else
        {
            gameController.NumAnswered();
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
        ParentPanel.SetActive(false);
        // Movement comes back only after the feedback delay, and only after the panel has closed.
        playerMovement.AllowMovement();
    }

    public void ChangeDoorToWall()
    {
        if (door != null)
        {
            door.tag = "Wall";
            SpriteRenderer doorRenderer = door.GetComponent<SpriteRenderer>();
            if (doorRenderer != null)
            {
                doorRenderer.color = Color.white; 
            }
        }
    }
}
