/*
 * Tests for LevelThree's item hunt, door and six-question quiz, and for LevelFour's three-question
 * final quiz. Each test starts a new player through Play, clicks buttons that the Scenes lists
 * expose, and advances time with Engine.Run so that each timed feedback clears before the next
 * question. Results are read from the controllers' counters and texts and from the saved stats
 * file.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelThreeFourTests
{
    [Fact]
    public void EachFoundItemUncoversItsIconAndTheSixthSaysAllFound()
    {
        Play.Level("LevelThree");
        LVLThreeController game = Play.Find<LVLThreeController>();
        // The icons are listed in the same order as Scenes.itemButtons, so finding item i must
        // uncover icons[i]. Its first child is expected to go inactive and the icon to become
        // clickable.
        Button[] icons = { game.IDcard, game.StickyNote, game.Folder, game.Email, game.Speak, game.USB };
        for (int item = 0; item < 6; item++)
        {
            Scenes.itemButtons[item].Click();
            Assert.False(icons[item].transform.GetChild(0).gameObject.activeSelf);
            Assert.True(icons[item].interactable);
            Assert.Equal(item + 1, game.ItemsFound);
            // The first five finds show the hint text; only the sixth, when ItemsFound reaches 6,
            // shows the all-found text.
            Assert.Equal(item < 5 ? "Click on Icon to learn more" : "All Items Found!!", game.feedbackText.text);
        }
    }

    [Fact]
    public void PlayerStopsAtAWallOpensTheDoorByItAndClosesItByWalkingAway()
    {
        Play.Level("LevelThree");
        PlayerLVL3Controller player = Play.Find<PlayerLVL3Controller>();
        // A full second walking left is expected to end between -1 and -0.9, so the player is
        // stopped by something just left of the start.
        Play.Walk(-1, 1f);
        Assert.InRange(player.transform.position.x, -1f, -0.9f);

        Play.OpenDoor(player.doorPrompt);
        GameObject panel = Play.Find<QuizButton>().gameObject;
        Assert.True(panel.activeSelf);
        // Walking left away from the open door is expected to hide the quiz panel again.
        Play.Walk(-1, 1f);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void SixAnswersUnlockLevelFourAndAnAnsweredButtonIsDisabled()
    {
        Play.Level("LevelThree");
        LVLThreeController game = Play.Find<LVLThreeController>();
        Play.OpenDoor(Play.Find<PlayerLVL3Controller>().doorPrompt);
        // Two clicks on the same incorrect button count as one answer. Questions 1 to 5 then get
        // correct answers, giving 6 answered and 5 correct in the save.
        Scenes.incorrectButtons[0].Click();
        Scenes.incorrectButtons[0].Click();
        Assert.Equal(1, game.questionsAnswered);
        for (int question = 1; question < 6; question++)
        {
            Scenes.correctButtons[question].Click();
        }
        Assert.Equal("Level 4 Unlocked!", game.feedbackText.text);
        Assert.True(game.objectsToActivate[0].activeSelf);
        GameStats saved = Play.Saved;
        Assert.True(saved.levelThreeCompleted);
        Assert.Equal((6, 5), (saved.totalQuestionsAnswered, saved.questionsCorrect));
    }

    [Fact]
    public void FinalQuizShowsEachFeedbackThenTheCountsWithTheTotals()
    {
        Play.Level("LevelFour");
        // The arguments are, in the order MenuTests checks: score 0, play time 0, 5 answered, 4
        // correct, 2 hackers reaching the server, and level 1.
        StatsManager.Instance.CompleteLevel(0, 0, 5, 4, 2, 1);
        FinalQuizController quiz = Play.Find<FinalQuizController>();
        for (int question = 0; question < 3; question++)
        {
            Assert.True(quiz.Panels[question].activeSelf);
            // The first question is answered wrongly and the other two correctly, each with a
            // double click. The counts of 2 correct and 1 incorrect show that the repeat is
            // ignored.
            Button answer = (question == 0 ? Scenes.incorrectButtons : Scenes.correctButtons)[question];
            answer.Click();
            answer.Click();
            Assert.Equal(question == 0 ? "INCORRECT!" : "CORRECT!", quiz.feedbackText.text);
            Engine.Run(2f);
        }
        Assert.True(quiz.finalStatsText.gameObject.activeSelf);
        // The expected text gives the quiz's own counts first, then the totals set through
        // CompleteLevel above.
        Assert.Equal("Quiz Completed!\n\nCorrect Answers: 2\nIncorrect Answers: 1\n\nTotal Score: 0\nQuestions Answered: 5\n"
            + "Questions Correct: 4\nHackers Reached: 2\n\n", quiz.finalStatsText.text);
    }

    [Fact]
    public void FinalQuizWithoutStatsManagerShowsOnlyTheCounts()
    {
        Play.Menu();
        // The StatsManager is destroyed before LevelFour loads, so the text is expected to hold
        // only the correct and incorrect counts, 3 and 0, in their short form.
        Object.Destroy(StatsManager.Instance.gameObject);
        Play.Load("LevelFour");
        FinalQuizController quiz = Play.Find<FinalQuizController>();
        for (int question = 0; question < 3; question++)
        {
            Scenes.correctButtons[question].Click();
            Engine.Run(2f);
        }
        Assert.Equal(" 3 / 0 ", quiz.finalStatsText.text);
    }
}
