using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void CompletedLevelIsSavedAndLoadedByTheNextStatsManager()
    {
        File.Delete(Play.StatsFile);
        Play.Scene(() => new GameObject("Stats").AddComponent<StatsManager>());
        StatsManager.Instance.CompleteLevel(10, 1f, 5, 4, 0, 1);
        Object.Destroy(StatsManager.Instance.gameObject);

        Play.Scene(() => new GameObject("Stats").AddComponent<StatsManager>());

        Assert.True(StatsManager.Instance.gameStats.levelOneCompleted);
        Assert.Equal(4, StatsManager.Instance.gameStats.questionsCorrect);
    }
}
