// The start's scenes: each builds in code the objects that a scene of the game holds in Unity, sets the
// scripts' public fields and adds the listeners that the scene's buttons carry.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each of the five scenes in code when SceneManager loads it. The static fields below are
/// refilled on every build, so they point at the objects of the scene built last. A field that a
/// scene does not set keeps its value from an earlier scene: after LevelOne loads, startButton
/// still refers to the destroyed main-menu button.
/// </summary>
public static class Scenes
{
    // What the start and the tests press or read, from the last scene built
    public static Button startButton, resetButton, exitButton, startPanelButton, openQuizButton;
    public static Button[] levelButtons;
    /// <summary>
    /// Filled in build order. For LevelOne, correctButtons holds one correct answer per door, so
    /// index 0 to 4 is Door 1 to Door 5. Register clears these lists before each build.
    /// </summary>
    public static readonly List<Button> correctButtons = new List<Button>(), incorrectButtons = new List<Button>(), itemButtons = new List<Button>();
    /// <summary>
    /// Holds both Text and TextMeshProUGUI components as Component, since levels use either kind,
    /// and Program's Run reads them by checking the type.
    /// </summary>
    public static readonly List<Component> feedbackTexts = new List<Component>();
    /// <summary>
    /// Holds the PanelToggle made by the last Level call. Close buttons and the quiz opener read
    /// this field when they are clicked, not when they are built.
    /// </summary>
    static PanelToggle toggle;
    /// <summary>
    /// The next-level button and the locked marker made by Level. Level builders hand them to their
    /// controller's objectsToActivate and objectsToDeactivate arrays.
    /// </summary>
    static GameObject locked, next;

    public static void AddAll()
    {
        Register("MainMenu", MainMenu);
        Register("LevelOne", LevelOne);
        Register("LevelTwo", LevelTwo);
        Register("LevelThree", LevelThree);
        Register("LevelFour", LevelFour);
    }

    /// <summary>
    /// The lambda runs only when LoadScene is called for that name, after the old scene's root
    /// objects are destroyed, so the shared lists start empty for each scene.
    /// </summary>
    static void Register(string sceneName, Action build) => SceneManager.AddScene(sceneName, () =>
    {
        correctButtons.Clear();
        incorrectButtons.Clear();
        itemButtons.Clear();
        feedbackTexts.Clear();
        build();
    });

    static void MainMenu()
    {
        var stats = Add<StatsManager>("StatsManager");
        stats.scoreText = Add<Text>("Score", stats.transform);
        stats.levelsCompletedText = Add<Text>("Levels completed", stats.transform);
        stats.totalPlayTimeText = Add<Text>("Play time", stats.transform);
        stats.questionsAnsweredText = Add<Text>("Questions answered", stats.transform);
        stats.questionsCorrectText = Add<Text>("Questions correct", stats.transform);
        stats.hackersReachedText = Add<Text>("Hackers reached", stats.transform);
        var levelManager = Add<LevelManager>("LevelManager");
        // The reward object starts inactive; Program checks specialGameObject.activeSelf after the
        // last level.
        levelManager.specialGameObject = Make("Reward", null, false);
        startButton = MakeButton("Start", null, levelManager.StartGameFromMainMenu);
        levelButtons = new[]
        {
            MakeButton("Level 1", null, levelManager.LoadLevelOne),
            MakeButton("Level 2", null, levelManager.LoadLevelTwo),
            MakeButton("Level 3", null, levelManager.LoadLevelThree),
            MakeButton("Level 4", null, levelManager.LoadLevelFour),
        };
        // Reset calls StatsManager.ResetStats directly; Program presses it before Start.
        resetButton = MakeButton("Reset", null, stats.ResetStats);
        exitButton = MakeButton("Exit", null, levelManager.ExitApplication);
    }

    static void LevelOne()
    {
        // Level(true) starts with the next-level button hidden and the locked marker shown; this
        // level's controller receives both through its arrays.
        Level(true);
        var game = Add<GameController>("GameController");
        game.objectsToDeactivate = new[] { locked };
        game.objectsToActivate = new[] { next };
        game.feedbackText = Feedback<Text>(game.transform);
        var player = Player<PlayerMovement>();
        player.doorPrompt = Make("Press E", player.transform);
        // The close button's listeners run in order: first the panel toggle, then AllowMovement.
        game.StartPanel = StartPanel(game.transform, player.AllowMovement);
        // Doors sit at x = 3, 6, 9, 12 and 15, with the wall at 18, so walking right from x = 0
        // meets them in order. For example, i = 2 gives Door 2 at x = 6.
        for (int i = 1; i <= 5; i++)
        {
            DoorInteraction door = Door("Door " + i, 3 * i);
            GameObject panel = door.doorPanel;
            var controller = panel.AddComponent<PanelController>();
            controller.panelA = Make("Page 1", panel.transform);
            controller.panelB = Make("Page 2", panel.transform);
            controller.ParentPanel = panel;
            controller.door = door.gameObject;
            controller.gameController = game;
            controller.feedbackText = Feedback<Text>(panel.transform);
            // Only panelA gets answer buttons, and these handlers are called without the button,
            // unlike LevelThree's.
            Answers(controller.panelA.transform, b => controller.OnCorrectButton(), b => controller.OnIncorrectButton());
        }
        Box("Wall", "Wall", 18);
    }

    static void LevelTwo()
    {
        Level(true);
        var game = Add<LVLTwoController>("LVLTwoController");
        game.objectsToDeactivate = new[] { locked };
        game.objectsToActivate = new[] { next };
        game.startPanel = StartPanel(game.transform);
        game.infoPanel1 = InfoPanel("Info 1");
        game.infoPanel2 = InfoPanel("Info 2");
        game.infoPanel3 = InfoPanel("Info 3");
        game.spawnPoints = new[] { Make("Spawn 1").transform, Make("Spawn 2").transform };
        game.spawnPoints[0].position = new Vector3(0, 1, 0);
        game.spawnPoints[1].position = new Vector3(0, -1, 0);
        // The hacker template is marked isPrefab, so it gets no engine messages and is never
        // found; only its Instantiate copies run.
        game.enemyPrefab = Make("Hacker");
        game.enemyPrefab.isPrefab = true;
        game.enemyPrefab.AddComponent<BoxCollider2D>();
        game.enemyPrefab.AddComponent<EnemyPathFollow>();
        game.MainCam = Add<Camera>("Main camera");
        game.wideScreen = Add<Camera>("Wide camera", null, false);
        game.feedbackText = Feedback<TextMeshProUGUI>(game.transform);
        // Makes two WayPoints-tagged objects at x = 5 and x = 10; the second shares its position
        // with the ServerEntrance box.
        for (int i = 1; i <= 2; i++)
        {
            GameObject waypoint = Make("Waypoint " + i);
            waypoint.tag = "WayPoints";
            waypoint.transform.position = new Vector3(5 * i, 0, 0);
        }
        Box("ServerEntrance", "ServerEntrance", 10);

        // The quiz starts inactive and is shown only through the toggle by the opener button.
        var quiz = Add<QuizManager>("Quiz", null, false);
        openQuizButton = MakeButton("Open quiz", null, () => toggle.TogglePanel(quiz.gameObject));
        quiz.gameController = game;
        quiz.feedbackText = Feedback<TextMeshProUGUI>(quiz.transform);
        quiz.panels = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Only the first question panel starts active.
            quiz.panels[i] = Make("Question " + (i + 1), quiz.transform, i == 0);
        }
        quiz.QuestionPane = Make("Question pane", quiz.transform);
        // All five questions share one pair of answer buttons under QuestionPane. That is why
        // Program answers correctButtons[0] five times.
        Answers(quiz.QuestionPane.transform, b => quiz.OnCorrectButton(), b => quiz.OnIncorrectButton());
    }

    static void LevelThree()
    {
        Level(true);
        var game = Add<LVLThreeController>("LVLThreeController");
        game.objectsToDeactivate = new[] { locked };
        game.objectsToActivate = new[] { next };
        game.startPanel = StartPanel(game.transform);
        game.feedbackText = Feedback<TextMeshProUGUI>(game.transform);
        // Each Item makes a locked icon for the controller and a separate finder button that calls
        // the matching found method. itemButtons keeps the finders in this order, ID card first.
        game.IDcard = Item("ID card", game.IDFound);
        game.StickyNote = Item("Sticky note", game.StickyFound);
        game.Folder = Item("Folder", game.FolderFound);
        game.Email = Item("Email", game.EmailFound);
        game.Speak = Item("Speech", game.SpeachFound);
        game.USB = Item("USB stick", game.USBFound);
        var player = Player<PlayerLVL3Controller>();
        player.doorPrompt = Make("Press E", player.transform);
        // The player starts at x = 0, between the wall at x = -2 and this door at x = 3.
        var quiz = Door("Door", 3).doorPanel.AddComponent<QuizButton>();
        quiz.gameController = game;
        quiz.feedbackText = Feedback<TextMeshProUGUI>(quiz.transform);
        // Builds six questions, each with its own answer pair, so correctButtons holds six entries
        // for this level. Program answers all six in order. Here the handlers receive the clicked
        // Button.
        for (int i = 1; i <= 6; i++)
        {
            Answers(Make("Question " + i, quiz.transform).transform, quiz.OnCorrectButton, quiz.OnIncorrectButton);
        }
        Box("Wall", "Wall", -2);
    }

    static void LevelFour()
    {
        // Level(false) leaves the next-level button active from the start; FinalQuizController is
        // given no objects arrays.
        Level(false);
        var quiz = Add<FinalQuizController>("FinalQuizController");
        quiz.Panels = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // All three question panels start inactive.
            quiz.Panels[i] = Make("Question " + (i + 1), quiz.transform, false);
            Answers(quiz.Panels[i].transform, b => quiz.OnCorrectButton(), b => quiz.OnIncorrectButton());
        }
        quiz.feedbackText = Feedback<TextMeshProUGUI>(quiz.transform);
        // finalStatsText is registered as a feedback text too, so Run prints it when it shows.
        quiz.finalStatsText = Feedback<TextMeshProUGUI>(quiz.transform);
    }

    // What every level holds: its LevelManager, and a UIManager whose buttons go on or back to the menu
    static void Level(bool nextLocked)
    {
        // Each level gets a fresh LevelManager, UIManager and PanelToggle. Because toggle is
        // overwritten here, panel buttons built afterwards use this scene's toggle.
        Add<LevelManager>("LevelManager");
        var ui = Add<UIManager>("UIManager");
        toggle = ui.gameObject.AddComponent<PanelToggle>();
        ui.nextLevelButton = MakeButton("Next level", ui.transform, ui.OnNextLevelButtonClicked);
        ui.returnToMenu = MakeButton("Menu", ui.transform, ui.ReturnToMenu);
        // next gets SetActive(!nextLocked) and locked gets nextLocked, so exactly one of the two
        // shows at first.
        next = ui.nextLevelButton.gameObject;
        next.SetActive(!nextLocked);
        locked = Make("Next level locked", ui.transform, nextLocked);
    }

    static T Player<T>() where T : Component, new()
    {
        // The player is tagged Player and carries a box collider and a Rigidbody2D, so the
        // engine's trigger check pairs it with the door and wall boxes.
        GameObject player = Make("Player");
        player.tag = "Player";
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<Rigidbody2D>();
        return player.AddComponent<T>();
    }

    // A door along the corridor, with its hidden panel
    static DoorInteraction Door(string name, float x)
    {
        // The panel is a root object, not a child of the door, and it starts hidden.
        var interaction = Box(name, "Door", x).AddComponent<DoorInteraction>();
        interaction.doorPanel = Make(name + " panel", null, false);
        return interaction;
    }

    // A tagged object with a box collider, on the corridor's line
    static GameObject Box(string name, string tag, float x)
    {
        GameObject box = Make(name);
        box.tag = tag;
        box.transform.position = new Vector3(x, 0, 0);
        box.AddComponent<BoxCollider2D>();
        return box;
    }

    static GameObject StartPanel(Transform parent, params UnityAction[] onClose)
    {
        GameObject panel = Make("Start panel", parent);
        // Every StartPanel call overwrites startPanelButton, so it refers to the latest scene's
        // panel. Any onClose actions run after the toggle.
        startPanelButton = MakeButton("Close", panel.transform, () => toggle.TogglePanel(panel));
        Array.ForEach(onClose, startPanelButton.onClick.AddListener);
        return panel;
    }

    static GameObject InfoPanel(string name)
    {
        GameObject panel = Make(name, null, false);
        MakeButton("Close", panel.transform, () => toggle.TogglePanel(panel));
        return panel;
    }

    // An icon button, covered and not clickable until its item is found, and the hidden item that finds it
    static Button Item(string name, UnityAction found)
    {
        // The icon has no listener and is made not interactable, so Click on it does nothing while
        // interactable stays false.
        Button icon = MakeButton(name + " icon", null);
        icon.interactable = false;
        Make("Cover", icon.transform);
        itemButtons.Add(MakeButton(name, null, found));
        return icon;
    }

    static void Answers(Transform parent, UnityAction<Button> onCorrect, UnityAction<Button> onIncorrect)
    {
        // Each listener passes its own button to the handler. The pair is also recorded in the
        // shared lists for Program and the tests.
        Button correct = MakeButton("Correct answer", parent), incorrect = MakeButton("Incorrect answer", parent);
        correct.onClick.AddListener(() => onCorrect(correct));
        incorrect.onClick.AddListener(() => onIncorrect(incorrect));
        correctButtons.Add(correct);
        incorrectButtons.Add(incorrect);
    }

    static T Feedback<T>(Transform parent) where T : Component, new()
    {
        // Feedback texts start inactive, so Run prints them only once something activates them.
        T text = Add<T>("Feedback", parent, false);
        feedbackTexts.Add(text);
        return text;
    }

    static Button MakeButton(string name, Transform parent, params UnityAction[] onClick)
    {
        var button = Add<Button>(name, parent);
        // Listeners are added in argument order and run in that order on Click.
        Array.ForEach(onClick, button.onClick.AddListener);
        return button;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var gameObject = new GameObject(name);
        // The parent is set before SetActive, so activeInHierarchy already sees the parent when
        // the object wakes. During a scene build, Wake waits until the whole scene is made.
        gameObject.transform.SetParent(parent);
        gameObject.SetActive(active);
        return gameObject;
    }
}
