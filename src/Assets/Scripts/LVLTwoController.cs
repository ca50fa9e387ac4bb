/*
 * Runs a wave-based enemy level together with its quiz. Once startPanel is closed, enemies spawn
 * in rounds. Every enemy that leaves play, whether clicked or reaching the server room, counts
 * toward the round. A full round opens an info panel, and closing that panel starts a larger,
 * faster round. Clearing the fourth round, or giving five quiz answers, sends completion to
 * StatsManager, swaps cameras and toggles the configured objects. EnemyPathFollow instances call
 * OnEnemyKilled and EnemyReachedServerRoom here.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class LVLTwoController : MonoBehaviour
{
    public GameObject[] objectsToDeactivate;
    public GameObject[] objectsToActivate;
    public GameObject enemyPrefab;
    public Transform[] spawnPoints;
    private int playerScore;
    private int questionsAnswered;
    public GameObject startPanel;
    public StatsManager StatsManager;
    public TextMeshProUGUI feedbackText;
    public GameObject infoPanel1;
    public GameObject infoPanel2;
    public GameObject infoPanel3;
    private int currentRound = 1; 
    public int enemiesToSpawn = 5; 
    public int AddSpawn = 5;
    private float enemySpeed = 2; 
    public int enemiesSpawned = 0;
    public int enemiesAlive = 0;
    public int enemiesDead = 0;
    private bool gameStarted = false;
    public Camera wideScreen;
    public Camera MainCam;
    public bool CompletedQuiz;
    public int enemiesReachedServerRoom;

    void Start()
    {
        playerScore = 0;  
        UpdateScore(0);
        questionsAnswered = 0;
        enemiesSpawned = 0;
        enemiesAlive = 0;
        enemiesDead = 0;
        startPanel.SetActive(true); 
        gameStarted = false;
        if (StatsManager.Instance != null)
        {
            StatsManager = StatsManager.Instance;
        }
}
    void Update()
    {
        // Spawning starts on the first frame the start panel is inactive, and gameStarted makes
        // sure this happens only once.
        if (!startPanel.activeSelf && !gameStarted)
        {
            gameStarted = true;
            StartCoroutine(SpawnEnemies(enemiesToSpawn));
        }
    }

    IEnumerator SpawnEnemies(int count)
    {
        // The gap between spawns is the prefab's waypoint pause plus two seconds, which is 3
        // seconds with the default pause of 1.
        float waitAtWaypointTime = enemyPrefab.GetComponent<EnemyPathFollow>().waitAtWaypointTime;
        for (int i = 0; i < count; i++)
        {
            Transform randomSpawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)];
            GameObject enemy = Instantiate(enemyPrefab, randomSpawnPoint.position, randomSpawnPoint.rotation);
            // Each round raises enemySpeed, and this value overrides the prefab's speed on the new
            // instance.
            enemy.GetComponent<EnemyPathFollow>().moveSpeed = enemySpeed;
            enemiesSpawned++;
            enemiesAlive++;
            yield return new WaitForSeconds(waitAtWaypointTime + 2);
        }
    }
    public void OnEnemyKilled()
    {
        enemiesAlive--;
        enemiesDead++;

        // A round ends when deaths equal the current round size, and the count restarts at 0 for
        // the next round.
        if (enemiesDead == enemiesToSpawn)
        {
            enemiesDead = 0; 
            ShowRoundCompletionPanel(); 
        }
    }

    private void ShowRoundCompletionPanel()
    {
        // With enemiesToSpawn 5 and AddSpawn 5, rounds hold 5, 10, 15 and 20 enemies, and clearing
        // the 20-enemy round reaches case 4 and unlocks the next level.
        switch (currentRound)
        {
            case 1:
                ShowInfoPanel(infoPanel1); 
                break;
            case 2:
                ShowInfoPanel(infoPanel2);
                break;
            case 3:
                ShowInfoPanel(infoPanel3);
                break;
            case 4:
                UnlockLevel3();
                break;
        }
    }

    private void ShowInfoPanel(GameObject panel)
    {
        panel.SetActive(true);
        StartCoroutine(WaitForPanelToHide(panel));
    }

    IEnumerator WaitForPanelToHide(GameObject panel)
    {
        yield return new WaitUntil(() => !panel.activeSelf);
        // Game speed is reset to normal once the player closes the panel.
        Time.timeScale = 1f; 
        // After the third panel, currentRound is still 3, so the fourth round starts from here.
        if (currentRound != 4)
        {
            StartNextRound();
        }
    }


    void StartNextRound()
    {

        // Round 2, for example, gets enemiesToSpawn 10 and speed 3.
        currentRound++;
        enemiesToSpawn += AddSpawn;
        enemySpeed++;
        StartCoroutine(SpawnEnemies(enemiesToSpawn));
    }

    public void UpdateScore(int points)
    {
        playerScore += points;  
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
        // Five answers unlock the next level no matter which round has been reached, and each
        // later answer repeats the unlock.
        if (questionsAnswered >= 5)
        {
            UnlockLevel3();
            CompletedQuiz = true;
        }
    }
    private void UnlockLevel3()
    {
        ShowFeedback("Level 3 Unlocked! -->");
        StatsManager.CompleteLevel(0, 0f, questionsAnswered, playerScore, enemiesReachedServerRoom,2);
        if (wideScreen != null && MainCam != null)
        {
            wideScreen.gameObject.SetActive(true);
            MainCam.gameObject.SetActive(false);
        }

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
   public void EnemyReachedServerRoom()
    {
        enemiesReachedServerRoom++;
        ShowFeedback("Enemy has reached the server room");
        // A breach also counts toward round completion, so a round still ends once every spawned
        // enemy has left play.
        OnEnemyKilled();
    }
}
