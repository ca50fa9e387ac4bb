/*
 * Tests for LevelTwo's hacker rounds and its five-question quiz. Hackers appear over time, so
 * NextHacker polls frame by frame until one exists, and Kill clicks where it stands and lets one
 * frame pass. Spawn counts are set on the controller before the start panel closes, so a round
 * holds a known number of hackers. Quiz tests open the quiz through its button and wait 2 s after
 * each answer for the feedback to clear.
 */
using UnityEngine;
using Xunit;

public class LevelTwoTests
{
    /// <summary>
    /// Runs up to 300 frames of 0.02 s, 6 s of game time, until a hacker exists. It returns null if
    /// none spawns in that time.
    /// </summary>
    static EnemyPathFollow NextHacker()
    {
        EnemyPathFollow hacker = null;
        for (int frame = 0; frame < 300 && hacker == null; frame++)
        {
            Engine.Run(0.02f);
            hacker = Play.Find<EnemyPathFollow>();
        }
        return hacker;
    }

    /// <summary>
    /// The click is only registered by Input; the frame run afterwards is what lets the scene react
    /// to it.
    /// </summary>
    static void Kill(EnemyPathFollow hacker)
    {
        Input.Click(hacker.transform.position);
        Engine.Run(0.02f);
    }

    [Fact]
    public void HackersComeOnceTheStartPanelIsClosedAndDieWhenClicked()
    {
        Play.Level("LevelTwo");
        // One second with the start panel still open is expected to spawn no hacker.
        Engine.Run(1f);
        Assert.Null(Play.Find<EnemyPathFollow>());

        Scenes.startPanelButton.Click();
        EnemyPathFollow hacker = NextHacker();
        Engine.Run(0.5f);
        // Half a second after it appears, a hacker is expected to have moved to between 0.9 and 1
        // in x.
        Assert.InRange(hacker.transform.position.x, 0.9f, 1f);
        Kill(hacker);
        // This uses UnityEngine.Object's == so that a destroyed hacker compares equal to null.
        // Assert.Null only checks for a null reference, and the local variable still holds one.
        Assert.True(hacker == null);
        Assert.Equal(1, Play.Find<LVLTwoController>().enemiesDead);
    }

    [Fact]
    public void AHackerThatReachesTheServerIsCountedAndGoneAndEndsItsRound()
    {
        Play.Level("LevelTwo");
        LVLTwoController game = Play.Find<LVLTwoController>();
        // With a single hacker per round and no clicks, the hacker is left to reach the server
        // within 6 s.
        game.enemiesToSpawn = 1;
        Scenes.startPanelButton.Click();
        EnemyPathFollow hacker = NextHacker();
        Engine.Run(6f);
        Assert.True(hacker == null);
        Assert.Equal(1, game.enemiesReachedServerRoom);
        Assert.Equal("Enemy has reached the server room", game.feedbackText.text);
        // Reaching the server is expected to end the round, which shows as the first info panel
        // opening.
        Assert.True(game.infoPanel1.activeSelf);
    }

    [Fact]
    public void EachRoundBringsMoreAndFasterHackersAndTheFourthUnlocksLevelThree()
    {
        Play.Level("LevelTwo");
        LVLTwoController game = Play.Find<LVLTwoController>();
        game.enemiesToSpawn = 1;
        // Starting at 1 and adding 1, round r brings r hackers: 1, 2, 3 and 4, ten in all. Each
        // hacker's moveSpeed is expected to be r + 1, for example 3 in round 2.
        game.AddSpawn = 1;
        GameObject[] infoPanels = { game.infoPanel1, game.infoPanel2, game.infoPanel3 };
        Scenes.startPanelButton.Click();
        for (int round = 1; round <= 4; round++)
        {
            for (int hacker = 0; hacker < round; hacker++)
            {
                EnemyPathFollow next = NextHacker();
                Assert.Equal(round + 1, next.moveSpeed);
                Kill(next);
            }
            // After round r is cleared, enemiesToSpawn is expected to read r.
            Assert.Equal(round, game.enemiesToSpawn);
            if (round < 4)
            {
                // Rounds 1 to 3 each open their own info panel, which the loop closes through
                // PanelToggle before waiting for the next round. Round 4 opens none and instead
                // switches on the unlock object.
                Assert.True(infoPanels[round - 1].activeSelf);
                Play.Find<PanelToggle>().TogglePanel(infoPanels[round - 1]);
            }
        }
        Assert.True(game.objectsToActivate[0].activeSelf);
        Assert.True(Play.Saved.levelTwoCompleted);
    }

    [Fact]
    public void FiveQuizAnswersUnlockLevelThreeAndHideTheQuestions()
    {
        Play.Level("LevelTwo");
        LVLTwoController game = Play.Find<LVLTwoController>();
        Scenes.openQuizButton.Click();
        QuizManager quiz = Play.Find<QuizManager>();
        for (int question = 0; question < 5; question++)
        {
            Assert.True(quiz.panels[question].activeSelf);
            // a second click while the feedback shows counts for nothing
            Scenes.correctButtons[0].Click();
            Scenes.correctButtons[0].Click();
            Assert.Equal("CORRECT!", quiz.feedbackText.text);
            Engine.Run(2f);
            // After 2 s the feedback is hidden, and the next panel is expected to show on the next
            // pass.
            Assert.False(quiz.feedbackText.gameObject.activeSelf);
        }
        Assert.False(quiz.QuestionPane.activeSelf);
        // Finishing the quiz is expected to swap the main camera for the wide-screen one.
        Assert.True(game.wideScreen.gameObject.activeSelf);
        Assert.False(game.MainCam.gameObject.activeSelf);
        Assert.True(game.objectsToActivate[0].activeSelf);
        Assert.True(Play.Saved.levelTwoCompleted);
    }

    [Fact]
    public void AQuizClosedWhileItsFeedbackShowsTakesTheAnswerAgainWhenReopened()
    {
        Play.Level("LevelTwo");
        Scenes.openQuizButton.Click();
        QuizManager quiz = Play.Find<QuizManager>();
        Scenes.correctButtons[0].Click();
        // The quiz is closed while the first answer's feedback shows, and 2 s pass with it closed.
        // The answer is expected to be taken again after reopening, and only then does the second
        // panel show.
        Scenes.openQuizButton.Click();
        Engine.Run(2f);
        Scenes.openQuizButton.Click();
        Scenes.correctButtons[0].Click();
        Engine.Run(2f);
        Assert.True(quiz.panels[1].activeSelf);
    }

    [Fact]
    public void AQuizOpenedOnceCompletedShowsItsFirstPanelWithoutTheQuestions()
    {
        Play.Level("LevelTwo");
        // CompletedQuiz is set directly, without answering, before the quiz opens.
        Play.Find<LVLTwoController>().CompletedQuiz = true;
        Scenes.openQuizButton.Click();
        QuizManager quiz = Play.Find<QuizManager>();
        Assert.False(quiz.QuestionPane.activeSelf);
        Assert.True(quiz.panels[0].activeSelf);
    }
}
