using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in keeps static state, so tests don't run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static GameManagerScript Manager => Program.manager.GetComponent<GameManagerScript>();

    // A fresh run of the scene, built as the example program builds it.
    static void Open(string scene)
    {
        Global.numOfDeaths = -1;
        Program.Open(scene);
    }

    [Fact]
    public void LevelTimerCountsDownAndKillsAtTheLimit()
    {
        Open("Level1");
        Assert.Equal("5:00.00", Manager.timerText.text);
        Engine.RunFrame(75.5f);
        Assert.Equal("3:44.50", Manager.timerText.text);
        Engine.RunFrame(224.5f);
        Assert.Equal("0.00", Manager.timerText.text);
        Assert.Equal(1, Global.numOfDeaths);
        Engine.RunFrame(0);
        Assert.Equal("5:00.00", Manager.timerText.text);

        Manager.levelTimeLimit = 1;
        Engine.RunFrame(5);
        Assert.Equal("0:01.00", Manager.timerText.text);
        Assert.Equal(1, Global.numOfDeaths);
    }
}
