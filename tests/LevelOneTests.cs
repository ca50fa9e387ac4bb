/*
 * Tests that drive LevelOne as a new player. Each test starts with Play.Level, which deletes any
 * kept StatsManager and saved file, loads the menu, then loads the level and runs one frame. The
 * tests close the start panel, hold the Horizontal axis through Play.Walk and press E at doors
 * through Play.OpenDoor. Engine.Run advances time so the timed feedback clears. Results are read
 * from positions, panels, feedback text and the stats file that Play.Saved parses.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelOneTests
{
    [Fact]
    public void PlayerWalksOnlyAfterTheStartPanelAndNeverIntoAWall()
    {
        Play.Level("LevelOne");
        Transform player = Play.Find<PlayerMovement>().transform;
        // The start panel is still open, so walking is expected to leave x at 0.
        Play.Walk(1, 0.5f);
        Assert.Equal(0, player.position.x);

        Scenes.startPanelButton.Click();
        Play.Walk(1, 0.5f);
        // 2.5 after 0.5 s means the player walks 5 units a second; the check is to three decimals.
        Assert.Equal(2.5f, player.position.x, 3);

        Play.Walk(1, 5f);
        // Five more seconds at that speed would reach 27.5, so ending between 16.9 and 17 means
        // the player was stopped just short of a wall.
        Assert.InRange(player.position.x, 16.9f, 17f);
    }

    [Fact]
    public void DoorOpensItsQuestionAndAnAnswerClosesItAfterTwoSeconds()
    {
        Play.Level("LevelOne");
        PlayerMovement player = Play.Find<PlayerMovement>();
        Scenes.startPanelButton.Click();
        // OpenDoor walks right in 0.02 s steps until the prompt shows, then presses E and runs one
        // frame.
        Play.OpenDoor(player.doorPrompt);
        PanelController panel = Play.Find<PanelController>();
        Assert.True(panel.panelA.activeSelf);
        Assert.False(panel.panelB.activeSelf);
        float x = player.transform.position.x;
        // While the question panel is open, walking is expected not to move the player.
        Play.Walk(1, 0.5f);
        Assert.Equal(x, player.transform.position.x);

        Scenes.correctButtons[0].Click();
        Assert.True(panel.feedbackText.gameObject.activeSelf);
        Assert.Equal("CORRECT!", panel.feedbackText.text);
        // The feedback is expected to close the panel within two seconds, after which walking
        // moves the player again.
        Engine.Run(2f);
        Assert.False(panel.gameObject.activeSelf);
        Play.Walk(1, 0.1f);
        Assert.True(player.transform.position.x > x);
    }

    [Fact]
    public void FiveAnswersUnlockLevelTwoAndOnlyCorrectOnesCountAsCorrect()
    {
        Play.Level("LevelOne");
        PlayerMovement player = Play.Find<PlayerMovement>();
        GameController game = Play.Find<GameController>();
        Scenes.startPanelButton.Click();
        for (int door = 0; door < 5; door++)
        {
            Play.OpenDoor(player.doorPrompt);
            // Door 0 takes an incorrect answer and doors 1 to 4 take correct ones, each clicked
            // twice. The saved tally of 5 answered and 4 correct shows that the repeated click is
            // not counted.
            Button answer = (door == 0 ? Scenes.incorrectButtons : Scenes.correctButtons)[door];
            answer.Click();
            answer.Click();
            // The unlock object is expected off after doors 0 to 3 and on only after the fifth
            // answer.
            Assert.Equal(door == 4, game.objectsToActivate[0].activeSelf);
            Engine.Run(2f);
        }
        Assert.Equal("Level 2 Unlocked!", game.feedbackText.text);
        Assert.False(game.objectsToDeactivate[0].activeSelf);
        // Saved parses gameStats.json from persistentDataPath, which Play points at its temporary
        // folder, so this checks what reached the disk.
        GameStats saved = Play.Saved;
        Assert.True(saved.levelOneCompleted);
        Assert.Equal((5, 4), (saved.totalQuestionsAnswered, saved.questionsCorrect));
    }

    [Fact]
    public void AWalledDoorStopsThePlayerAndNoLongerOpens()
    {
        Play.Level("LevelOne");
        PlayerMovement player = Play.Find<PlayerMovement>();
        GameObject panel = GameObject.FindGameObjectsWithTag("Door")[0].GetComponent<DoorInteraction>().doorPanel;
        // The first door's panel is turned into a wall before the start. OpenDoor then never sees
        // the prompt and gives up after 200 frames, that is 4 s of walking, then presses E anyway.
        // The player ends between 1.9 and 2 and the panel stays hidden.
        panel.GetComponent<PanelController>().ChangeDoorToWall();
        Scenes.startPanelButton.Click();
        Play.OpenDoor(player.doorPrompt);
        Assert.InRange(player.transform.position.x, 1.9f, 2f);
        Assert.False(panel.activeSelf);
    }
}
