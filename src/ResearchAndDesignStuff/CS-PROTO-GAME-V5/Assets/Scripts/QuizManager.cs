/*
 * Steps through an array of question panels for the level-two quiz. One answer is accepted per
 * panel and sent to the LVLTwoController, then feedback shows for two seconds. A coroutine then
 * hides the feedback, clears the guard and moves to the next panel. Passing the last panel sets
 * CompletedQuiz, and after that Update keeps QuestionPane hidden.
 */
using UnityEngine;
using TMPro;
using System.Collections;

public class QuizManager : MonoBehaviour
{
    public LVLTwoController gameController;  
    public TextMeshProUGUI feedbackText;
    public int pointsForCorrectAnswer = 1;  // Points to add on correct answer
    public GameObject[] panels;  
    private int currentPanelIndex = 0;  
    private bool answered;
    public GameObject QuestionPane;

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
        // answered blocks further clicks during the two-second feedback, so one panel can't be
        // scored twice.
        if (answered)
        {
            return;
        }
        answered = true;
        if (userAnswer)
        {
            gameController.UpdateScore(pointsForCorrectAnswer);
            ShowFeedback("CORRECT!");
        }
        else
        {
            gameController.NumAnswered();
            ShowFeedback("INCORRECT!");
        }
    }

    private void Awake()
     {
        // For a quiz finished earlier, the question pane is hidden and the first panel is shown,
        // since currentPanelIndex is still 0.
        if (gameController.CompletedQuiz)
        {
            QuestionPane.SetActive(false);
            panels[currentPanelIndex].SetActive(true);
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
        feedbackText.gameObject.SetActive(false);  // Hide feedback after the delay
        answered = false;
        MoveToNextPanel(); 
    }
    private void OnEnable()
    {
        // Clearing the flag here lets answers work after re-enabling, because disabling the object
        // stops the coroutine that would otherwise reset it.
        answered = false;
    }
    public void Update()
    {
        if (gameController.CompletedQuiz)
        {
        QuestionPane.SetActive(false);
        }
    }
    private void MoveToNextPanel()
    {
        // With three panels, leaving index 2 hides it and sets the index to 3. The second check
        // then fails and marks the quiz complete.
        if (currentPanelIndex < panels.Length)
        {
            panels[currentPanelIndex].SetActive(false);
             currentPanelIndex += 1;
        }
        
        if (currentPanelIndex < panels.Length)
        {
           
            panels[currentPanelIndex].SetActive(true);
        }
        else
        {
          
                gameController.CompletedQuiz = true;
            
        }
    }
    
}
