// Helpers of the tests: the engine's state is global, so tests run one at a time, and saved progress
// goes to a temporary folder, never the player's.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static Play() => Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("game-tests").FullName);

    public static string StatsFile => Path.Combine(Application.persistentDataPath, "gameStats.json");

    // Loads a scene of the test's own and runs its first frame
    public static void Scene(Action build)
    {
        SceneManager.AddScene("Test", build);
        SceneManager.LoadScene("Test");
        Engine.Run(0.02f);
    }
}
