// Helpers of the tests: they load the example's scenes and drive them as the engine and a player would.
// The engine's state is global, so tests run one at a time; saved progress goes to a temporary folder.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static Play()
    {
        string folder = Directory.CreateTempSubdirectory("game-tests").FullName;
        // Saved progress goes to this temporary folder, which is deleted with everything in it
        // when the test process exits.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(folder, true);
        Scenes.AddAll();
    }

    public static string Active => SceneManager.GetActiveScene().name;
    static string StatsFile => Path.Combine(Application.persistentDataPath, "gameStats.json");
    /// <summary>
    /// This throws if nothing has been saved yet, since File.ReadAllText needs the file.
    /// </summary>
    public static GameStats Saved => JsonUtility.FromJson<GameStats>(File.ReadAllText(StatsFile));

    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    // A new player in the menu: no StatsManager kept from before and no saved progress
    public static void Menu()
    {
        StatsManager kept = Find<StatsManager>();
        if (kept != null)
        {
            // Destroyed so that the menu load creates a fresh StatsManager.
            Object.Destroy(kept.gameObject);
        }
        // File.Delete does nothing when the file is missing.
        File.Delete(StatsFile);
        Load("MainMenu");
    }

    // A new player in a level, loaded as the engine would
    public static void Level(string scene)
    {
        Menu();
        Load(scene);
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // One 0.02 s frame lets the new scene's objects start before the test goes on.
        Engine.Run(0.02f);
    }

    // Loads a scene of the test's own
    public static void Scene(Action build)
    {
        SceneManager.AddScene("Test", build);
        Load("Test");
    }

    public static void Walk(float horizontal, float seconds)
    {
        Input.SetAxis("Horizontal", horizontal);
        Engine.Run(seconds);
        // The axis is reset so that later frames do not keep walking.
        Input.SetAxis("Horizontal", 0);
    }

    // Walks right until the prompt shows, then presses E
    public static void OpenDoor(GameObject prompt)
    {
        // At most 200 frames of 0.02 s, so 4 s of walking. E is pressed even if the prompt never
        // shows.
        for (int frame = 0; frame < 200 && !prompt.activeSelf; frame++)
        {
            Walk(1, 0.02f);
        }
        Input.PressKey(KeyCode.E);
        Engine.Run(0.02f);
    }
}
