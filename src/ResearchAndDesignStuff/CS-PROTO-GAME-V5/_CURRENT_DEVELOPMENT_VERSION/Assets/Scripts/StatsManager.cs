using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable so JsonUtility can write every public field. Fields missing from the file load as
/// their defaults.
/// </summary>
[System.Serializable]
public class GameStats
{
    public int totalScore;
    public int levelsCompleted;
    public float totalPlayTime;
    public int totalQuestionsAnswered;
    public int questionsCorrect;
    public int hackersReachedServerRoom;
    public bool levelOneCompleted;
    public bool levelTwoCompleted;
    public bool levelThreeCompleted;
    public bool levelFourCompleted;
}

public class StatsManager : MonoBehaviour
{
    public GameStats gameStats;

   
    public Text scoreText;
    public Text levelsCompletedText;
    public Text totalPlayTimeText;
    public Text questionsAnsweredText;
    public Text questionsCorrectText;
    public Text hackersReachedText;

    // Singleton so it can be easily accessed from other scripts
    private static StatsManager instance;
    private string statsFilePath;

    /// <summary>
    /// Falls back to a scene search when accessed before Awake has run. It returns null if none
    /// exists.
    /// </summary>
    public static StatsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<StatsManager>();
                if (instance == null)
                {
                    Debug.LogError("StatsManager instance not found! Please ensure there's only one StatsManager in your scene.");
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// The first instance survives scene loads. Later copies destroy themselves, so stats are
    /// loaded only once.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            // Set the location to save the stats file in
            statsFilePath = Path.Combine(Application.persistentDataPath, "gameStats.json");
            // LoadStats needs statsFilePath, so it must be called after the path is set.
            LoadStats();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Saves stats to the file
    public void SaveStats()
    {
        // Write errors are logged, not thrown, so gameplay continues even if saving fails.
        string json = JsonUtility.ToJson(gameStats);
        try
        {
            File.WriteAllText(statsFilePath, json);
        }
        catch (System.Exception e)
        {
            Debug.LogError("Failed to save stats: " + e.Message);
        }
    }

    // Loads stats from the file; creates empty stats if that file doesn't exist. 
    // Makes the expectation that the file path is defined based on the class property within the StatsManager
    public void LoadStats()
    {
        if (File.Exists(statsFilePath))
        {
            string json = File.ReadAllText(statsFilePath);
            try
            {
                // If parsing fails, gameStats keeps its previous value.
                gameStats = JsonUtility.FromJson<GameStats>(json);
            }
            catch (System.Exception e)
            {
                Debug.LogError("Failed to load stats: " + e.Message);
            }
        }
        else
        {
            gameStats = new GameStats();
        }
    }

    // Adds the results of a finished level to the stats and saves them
    public void CompleteLevel(int score, float timeTaken, int questionsAnswered, int questionsCorrect, int hackersReached, int levelNumber)
    {
        gameStats.totalScore += score;
        gameStats.levelsCompleted += 1;
        gameStats.totalPlayTime += timeTaken;
        gameStats.totalQuestionsAnswered += questionsAnswered;
        gameStats.questionsCorrect += questionsCorrect;
        gameStats.hackersReachedServerRoom += hackersReached;

        // Mark completion for that specific level
        MarkLevelCompleted(levelNumber);

        // Stats are saved before the UI update, so the file is current even if a UI field is
        // missing.
        SaveStats();
        UpdateStatsUI();
    }

    private void MarkLevelCompleted(int levelNumber)
    {
        // Numbers outside 1–4 still count toward levelsCompleted but set no flag.
        switch (levelNumber)
        {
            case 1:
                gameStats.levelOneCompleted = true;
                break;
            case 2:
                gameStats.levelTwoCompleted = true;
                break;
            case 3:
                gameStats.levelThreeCompleted = true;
                break;
            case 4:
                gameStats.levelFourCompleted = true;
                break;
            default:
                break;
        }
    }

    // Method to update the UI with the latest game stats
    public void UpdateStatsUI()
    {
        // Each text field is optional and skipped when unassigned, so scenes can show only some
        // stats.
        if (scoreText != null)
        {
            scoreText.text = "Score: " + gameStats.totalScore;
        }
        
        if (levelsCompletedText != null)
        {
            levelsCompletedText.text = "Levels Completed: " + gameStats.levelsCompleted;
        }
        
        if (totalPlayTimeText != null)
        {
            // F2 rounds to two decimals, so 83.456 shows as "Total Play Time: 83.46s".
            totalPlayTimeText.text = "Total Play Time: " + gameStats.totalPlayTime.ToString("F2") + "s";
        }
        
        if (questionsAnsweredText != null)
        {
            questionsAnsweredText.text = "Questions Answered: " + gameStats.totalQuestionsAnswered;
        }
        
        if (questionsCorrectText != null)
        {
            questionsCorrectText.text = "Questions Correct: " + gameStats.questionsCorrect;
        }
        
        if (hackersReachedText != null)
        {
            hackersReachedText.text = "Hackers Reached: " + gameStats.hackersReachedServerRoom;
        }
    }

    // Resets all stats to their defaults and saves them
    public void ResetStats()
    {
        // The reset values are saved to the file straight away, replacing the earlier stats.
        gameStats = new GameStats();
        SaveStats();
        UpdateStatsUI(); // Update UI with reset stats
        Debug.Log("Game stats have been reset.");
    }
}
