/*
 * Tests of the main menu, level unlocking, the reward, quitting and the StatsManager kept across
 * scenes. Progress is set through StatsManager.Instance.CompleteLevel. Its arguments are score,
 * play time, answered, correct, hackers and the level number, as the round-trip test shows.
 * Reloading MainMenu then shows how the menu reads that progress. Play.Menu starts each test with
 * no kept manager and no saved file.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests
{
    /// <summary>
    /// Scene names in level order: index 0 is level 1.
    /// </summary>
    static readonly string[] levels = { "LevelOne", "LevelTwo", "LevelThree", "LevelFour" };

    [Fact]
    public void StartLoadsTheFirstLevelNotCompleted()
    {
        Play.Menu();
        // Each pass checks Start first and then completes level + 1. Start opens LevelOne with
        // nothing done, LevelTwo once level 1 is done, and so on up to LevelFour.
        for (int level = 0; level < 4; level++)
        {
            Scenes.startButton.Click();
            Assert.Equal(levels[level], Play.Active);
            Play.Load("MainMenu");
            StatsManager.Instance.CompleteLevel(0, 0, 0, 0, 0, level + 1);
        }
    }

    [Fact]
    public void ALevelOpensOnlyOnceTheOneBeforeIsCompleted()
    {
        Play.Menu();
        Scenes.levelButtons[0].Click();
        Assert.Equal("LevelOne", Play.Active);
        for (int level = 1; level < 4; level++)
        {
            Play.Load("MainMenu");
            // Before the level before it is completed, this button is expected to leave the menu
            // open. After CompleteLevel with that level, for example level 1, the same button
            // opens LevelTwo.
            Scenes.levelButtons[level].Click();
            Assert.Equal("MainMenu", Play.Active);
            StatsManager.Instance.CompleteLevel(0, 0, 0, 0, 0, level);
            Scenes.levelButtons[level].Click();
            Assert.Equal(levels[level], Play.Active);
        }
    }

    [Fact]
    public void NextLevelSavesAndGoesOnFromEachLevelThenToTheMenu()
    {
        Play.Level("LevelOne");
        foreach (string scene in new[] { "LevelTwo", "LevelThree", "LevelFour", "MainMenu" })
        {
            // Each Next jumps on in the order LevelTwo, LevelThree, LevelFour and then MainMenu.
            // The final check of all four flags shows that each click saved the level being left
            // as completed.
            Play.Find<UIManager>().OnNextLevelButtonClicked();
            Assert.Equal(scene, Play.Active);
            Engine.Run(0.02f);
            // the level just opened is not saved as completed: Start opens it again
            Play.Find<LevelManager>().StartGameFromMainMenu();
            Assert.Equal(scene, Play.Active);
            Engine.Run(0.02f);
        }
        GameStats saved = Play.Saved;
        Assert.True(saved.levelOneCompleted && saved.levelTwoCompleted && saved.levelThreeCompleted && saved.levelFourCompleted);

        Play.Load("LevelTwo");
        // From inside a level, returnToMenu is expected to load MainMenu.
        Play.Find<UIManager>().returnToMenu.Click();
        Assert.Equal("MainMenu", Play.Active);
    }

    [Fact]
    public void TheRewardShowsOnceAllFourLevelsAreCompleted()
    {
        Play.Menu();
        for (int level = 1; level <= 4; level++)
        {
            // The reward is expected to stay hidden after 0 to 3 completed levels and, checked
            // after the reload, to show only once all four are completed.
            Assert.False(Play.Find<LevelManager>().specialGameObject.activeSelf);
            StatsManager.Instance.CompleteLevel(0, 0, 0, 0, 0, level);
            Play.Load("MainMenu");
        }
        Assert.True(Play.Find<LevelManager>().specialGameObject.activeSelf);
    }

    [Fact]
    public void ExitQuitsTheApplication()
    {
        Play.Menu();
        bool quit = false;
        Action onQuit = () => quit = true;
        // The handler is removed after the click so that it does not outlive this test, since the
        // engine's state is shared between tests.
        Application.quitting += onQuit;
        Scenes.exitButton.Click();
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void CompletedLevelIsShownSavedAndLoadedByTheNextStatsManager()
    {
        Play.Menu();
        StatsManager.Instance.CompleteLevel(10, 1.5f, 5, 4, 2, 1);
        Assert.Equal("Questions Correct: 4", StatsManager.Instance.questionsCorrectText.text);
        // The manager is destroyed before reloading, so the new Instance can only get these values
        // from the saved file: score 10, 1 level, 1.5 s, 5 answered, 4 correct and 2 hackers.
        Object.Destroy(StatsManager.Instance.gameObject);

        Play.Load("MainMenu");

        GameStats stats = StatsManager.Instance.gameStats;
        Assert.True(stats.levelOneCompleted);
        Assert.Equal((10, 1, 1.5f, 5, 4, 2), (stats.totalScore, stats.levelsCompleted, stats.totalPlayTime, stats.totalQuestionsAnswered, stats.questionsCorrect, stats.hackersReachedServerRoom));
    }

    [Fact]
    public void OneStatsManagerIsKeptAndResetSavesEmptyStats()
    {
        Play.Menu();
        StatsManager first = StatsManager.Instance;
        Assert.Equal(0, first.gameStats.levelsCompleted);
        first.CompleteLevel(3, 0, 1, 1, 0, 1);
        // Reset is expected to overwrite the file with empty stats: level one not completed and a
        // score of 0.
        Scenes.resetButton.Click();
        Assert.False(Play.Saved.levelOneCompleted);
        Assert.Equal(0, Play.Saved.totalScore);

        // The kept manager's score is changed only in memory, while the file still holds 0.
        // Reading 7 after the menu reloads shows that the same manager is kept rather than a new
        // one built from the file.
        first.gameStats.totalScore = 7;
        Play.Load("MainMenu");
        Assert.Equal(7, StatsManager.Instance.gameStats.totalScore);
        Object.Destroy(first.gameObject);
        // Once the kept manager is destroyed, Find sees none, as no scene has loaded since.
        Assert.Null(Play.Find<StatsManager>());
    }
}
