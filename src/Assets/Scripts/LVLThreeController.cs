/*
 * Runs a level where the player finds six items and answers quiz questions. Each found item hides
 * its button's first child, enables the button, counts it and shows a hint in the feedback text.
 * Answers raise questionsAnswered. At six, the level's completion is sent to StatsManager, the
 * configured objects are swapped and CompletedQuiz is set.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LVLThreeController : MonoBehaviour
{
    public GameObject[] objectsToDeactivate;
    public GameObject[] objectsToActivate;
    public int playerScore;
    public int questionsAnswered;
    public GameObject startPanel;
    public StatsManager StatsManager;
    public TextMeshProUGUI feedbackText;
    public Button IDcard;
    public Button StickyNote;
    public Button Folder;
    public Button Email;
    public Button Speak;
    public Button USB; 
    public int ItemsFound;
    public bool CompletedQuiz;
    void Start()
    {
        playerScore = 0;  
        UpdateScore(0);
        startPanel.SetActive(true);
        if (StatsManager.Instance != null)
        {
            StatsManager = StatsManager.Instance;
        }
    }

    public void IDFound() 
    {
        
        updateItem(IDcard);
    }
    public void StickyFound() 
    {
        updateItem(StickyNote);
    }
    public void FolderFound() 
    {
        updateItem(Folder);
    }
    public void EmailFound()
    {
        updateItem(Email);
    }
    public void SpeachFound()
    {
        updateItem(Speak);
    }
    public void USBFound()
    {
        updateItem(USB);
    }
    public void updateItem(Button item)
    {
        // Hiding the first child and enabling the button makes the found item clickable.
        item.transform.GetChild(0).gameObject.SetActive(false);
        item.interactable = true;
        // Each call adds one, so reporting the same item twice also counts it twice.
        ItemsFound += 1;
        updateItemsFound();
    }
    public void updateItemsFound()
    {
        ShowFeedback("Click on Icon to learn more");
        // On the sixth item, the completion message replaces the hint at once, and both two-second
        // timers then hide the text.
        if (ItemsFound == 6)
        {
            ShowFeedback("All Items Found!!");
        }
    }

    public void UpdateScore(int points)
    {
        playerScore += points;  
        // Points also count as answers, so with one point per correct answer, both right and wrong
        // answers move questionsAnswered by one.
        questionsAnswered += points;
        CheckUnlockLevel();
    }

    public void NumAnswered()
    {
        questionsAnswered++;
        CheckUnlockLevel();
    }
    private void CheckUnlockLevel()
    {
        // Every answer from the sixth on runs the unlock again.
        if (questionsAnswered >= 6)
        {
            UnlockLevel4();
            CompletedQuiz = true;

        }
    }

    private void UnlockLevel4()
    {
        ShowFeedback("Level 4 Unlocked!");
        StatsManager.CompleteLevel(0, 0f, questionsAnswered, playerScore, 0, 3);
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
    public void ShowFeedback(string message)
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

    public void IDCardButton()
    { 
    
    }
    public void StickyNoteButton()
    {

    }

}
