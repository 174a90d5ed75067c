using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in keeps static state, so tests don't run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Time starts above zero, as after any frame, so the spawner spawns while a scene opens.
    static GameTests() => Engine.RunFrame(1);

    /// <summary>
    /// Read after each Open, because every load builds a new manager.
    /// </summary>
    static GameManagerScript Manager => Program.manager.GetComponent<GameManagerScript>();
    static KillObject[] Enemies => UnityEngine.Object.FindObjectsOfType<KillObject>();

    // A fresh run of the scene, built as the example program builds it.
    static void Open(string scene)
    {
        // In Level1 the death count reads 0 once Open is done, while in the Timer scene the first
        // timeout brings it from -1 to 0.
        Global.numOfDeaths = -1;
        Program.Open(scene);
    }

    static AudioSource Audio(GameObject gameObject) => gameObject.GetComponent<AudioSource>();

    /// <summary>
    /// This is the volume the scripts are expected to set: a sight factor of 0.2 gives 0.8 of the
    /// maximum.
    /// </summary>
    static float Volume(float maxVolume) => (1 - Manager.GetSightFactor()) * maxVolume;

    [Fact]
    public void LevelTimerCountsDownAndKillsAtTheLimit()
    {
        Open("Level1");
        // The limit of 300 s shows as m:ss.ff. A 75.5 s frame leaves 224.5 s, which is "3:44.50".
        Assert.Equal("5:00.00", Manager.timerText.text);
        Engine.RunFrame(75.5f);
        Assert.Equal("3:44.50", Manager.timerText.text);
        Engine.RunFrame(224.5f);
        // The remaining 224.5 s run out in one frame, which counts a death and requests a reload
        // that the next frame carries out, so the text reads 5:00.00 again.
        Assert.Equal("0.00", Manager.timerText.text);
        Assert.Equal(1, Global.numOfDeaths);
        Engine.RunFrame(0);
        Assert.Equal("5:00.00", Manager.timerText.text);

        Manager.levelTimeLimit = 1;
        Engine.RunFrame(5);
        Assert.Equal("0:01.00", Manager.timerText.text);
        Assert.Equal(1, Global.numOfDeaths);
    }

    [Fact]
    public void EyesToggleOnceOnReleaseAndMoveTheSightFactor()
    {
        Open("Level1");
        Engine.RunFrame(2);
        // The factor moves 0.1 a second: 2 s give 0.2, and after 20 more it stops at 1.
        Assert.Equal(0.2, Manager.GetSightFactor(), 4);
        Engine.RunFrame(20);
        Assert.Equal(1, Manager.GetSightFactor());

        // E is held over two frames and then released over two, with the eyes read after each
        // pair.
        Input.keysHeld.Add(KeyCode.E);
        Engine.RunFrame(0);
        Engine.RunFrame(0);
        Assert.True(Manager.GetEyesOpen());
        Input.keysHeld.Clear();
        Engine.RunFrame(0);
        Engine.RunFrame(0);
        Assert.False(Manager.GetEyesOpen());
        Engine.RunFrame(2);
        // With the eyes shut, the factor falls 0.1 a second from 1, reaching 0.8 after 2 s and
        // stopping at 0.
        Assert.Equal(0.8, Manager.GetSightFactor(), 4);
        Engine.RunFrame(20);
        Assert.Equal(0, Manager.GetSightFactor());
    }

    [Fact]
    public void RestartCountsADeathAndNewGameStartsFromTheMenu()
    {
        Open("Level1");
        Program.Do("press R");
        Assert.Equal(1, Global.numOfDeaths);
        Assert.Equal("Deaths: 1", Manager.deathsText.text);
        // Holding for 0.1 s, five frames, still counts a single death.
        Program.Do("press R 0.1");
        Assert.Equal("Deaths: 2", Manager.deathsText.text);
        Program.Do("press Q");
        Assert.Equal("Deaths: 2", Manager.deathsText.text);

        // From the menu, Q starts Level1 with the count back at 0.
        Open("main");
        Program.Do("press Q");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal("Deaths: 0", Manager.deathsText.text);
    }

    [Fact]
    public void SuccessShowsTheTimeLeftAndFreezesTheHud()
    {
        Open("Level1");
        Engine.RunFrame(75.5f);
        // At success, 224.5 s are left, shown in the message, and the image turns white.
        Program.Do("exit");
        Assert.Equal(Color.white, Manager.successImage.color);
        Assert.Equal("Congratulations! You have escaped the dungeon with 3:44.50 of time remaining.\r\nPress 'R' to replay.", Manager.successText.text);
        // Ten more seconds leave the timer and the deaths text unchanged.
        Engine.RunFrame(10);
        Assert.Equal("3:44.50", Manager.timerText.text);
        Assert.Equal("Deaths: 0", Manager.deathsText.text);

        // A replay after success adds no death and clears the message.
        Program.Do("press R");
        Assert.Equal("Deaths: 0", Manager.deathsText.text);
        Assert.Equal("", Manager.successText.text);
    }

    [Fact]
    public void GameTimerCountsDownThenKillsAndReloads()
    {
        Open("Timer");
        Text timerText = UnityEngine.Object.FindObjectsOfType<Text>().Single();
        Assert.Equal("30.00", timerText.text);
        Engine.RunFrame(12.3f);
        Assert.Equal("17.70", timerText.text);
        // 30 - 12.3 leaves 17.70, and 17.7 more empties it. The next frame's reload builds a new
        // text, which reads 30.00.
        Engine.RunFrame(17.7f);
        Assert.Equal("0.00", timerText.text);
        Assert.Equal(0, Global.numOfDeaths);
        Engine.RunFrame(0);
        Assert.Equal("30.00", UnityEngine.Object.FindObjectsOfType<Text>().Single().text);
    }

    [Fact]
    public void AxeSwingsBetweenItsPointsAndPlaysAtEachEnd()
    {
        Open("Level1");
        int plays = Audio(Program.axe).playCount;
        // The axe moves 3 units a second: 0 to 3, then MoveTowards lands exactly on 4, then back
        // to 1.
        Engine.RunFrame(1);
        Assert.Equal(new Vector3(3, 2, 0), Program.axe.transform.position);
        Engine.RunFrame(1);
        Assert.Equal(new Vector3(4, 2, 0), Program.axe.transform.position);
        Assert.Equal(plays + 1, Audio(Program.axe).playCount);
        Engine.RunFrame(1);
        Assert.Equal(new Vector3(1, 2, 0), Program.axe.transform.position);
        Assert.Equal(plays + 2, Audio(Program.axe).playCount);
        Assert.Equal(Volume(0.6f), Audio(Program.axe).volume, 5);
    }

    [Fact]
    public void PressurePlateClosesTheWallsThenResetsThem()
    {
        Open("Level1");
        Program.Do("plate");
        Assert.Equal(1, Audio(Program.plate).playCount);
        // Each wall moves 2.5 a second toward the other: 10 to 12.5 and 14 to 11.5. Two more
        // seconds bring both back to their start.
        Engine.RunFrame(1);
        Assert.Equal(12.5f, Program.trapA.transform.position.z);
        Assert.Equal(11.5f, Program.trapB.transform.position.z);
        Engine.RunFrame(1);
        Engine.RunFrame(1);
        Assert.Equal(10, Program.trapA.transform.position.z);
        Assert.Equal(14, Program.trapB.transform.position.z);
    }

    [Fact]
    public void GhostTurnsBackAtBothPoints()
    {
        Open("Level1");
        Engine.RunFrame(0.5f);
        Engine.RunFrame(0.5f);
        // The ghost moves 3 units a second: 0 to 3 in 1 s, then 3 - 6 = -3 in 2 s, then -3 + 1.5 =
        // -1.5.
        Assert.Equal(3, Program.ghost.transform.position.x);
        Engine.RunFrame(2);
        Assert.Equal(-3, Program.ghost.transform.position.x);
        Engine.RunFrame(0.5f);
        Assert.Equal(-1.5f, Program.ghost.transform.position.x);
    }

    [Fact]
    public void SpawnerSpawnsAtOnceThenEverySpawnRate()
    {
        Open("Level1");
        Assert.Single(Enemies);
        // One enemy spawns while the scene opens, and the second comes between 2.9 s and 3.1 s
        // later.
        Engine.RunFrame(2.9f);
        Assert.Single(Enemies);
        Engine.RunFrame(0.2f);
        Assert.Equal(2, Enemies.Length);
    }

    [Fact]
    public void KillObjectIsGoneLifeTimeAfterItStarts()
    {
        Open("Level1");
        // The enemy spawned during Open's Update gets its Start only in this frame, so its
        // lifetime counts from here: it is alive at 0.99 s and gone at 1.01 s.
        Engine.RunFrame(0);
        GameObject enemy = Enemies.Single().gameObject;
        Engine.RunFrame(0.99f);
        Assert.True(enemy != null);
        Engine.RunFrame(0.02f);
        Assert.True(enemy == null);
    }

    [Fact]
    public void PlayerDamageSetsTheBarAndLethalDamageSwitchesToTheCamera()
    {
        Open("Level1");
        // A hit of 25 leaves 0.75 on the bar, and 75 more is lethal: the camera turns on and the
        // player is destroyed.
        Program.Do("hit 25");
        Assert.Equal(0.75f, Program.healthbar.value);
        Assert.False(Program.mainCamera.activeSelf);
        Program.Do("hit 75");
        Assert.True(Program.mainCamera.activeSelf);
        Assert.True(Program.player == null);
    }

    [Fact]
    public void FloorSwitchTurnsOffForThePlayerOnly()
    {
        Open("Level1");
        // The ghost leaves the switch on, and only the player turns it off.
        Program.Do("enter switch ghost");
        Assert.True(Program.floorSwitch.activeSelf);
        Program.Do("enter switch");
        Assert.False(Program.floorSwitch.activeSelf);
    }

    [Fact]
    public void FlyTrapLiftsThePlayerOnly()
    {
        Open("Level1");
        Engine.RunFrame(0.5f);
        // The ghost keeps its height of 1, while the player is lifted to 500.
        Program.Do("enter flytrap ghost");
        Assert.Equal(1, Program.ghost.transform.position.y);
        Program.Do("enter flytrap");
        Assert.Equal(500, Program.player.transform.position.y);
    }

    [Fact]
    public void GatePlaysBySight()
    {
        Open("Level1");
        Engine.RunFrame(3);
        Program.Do("gate");
        Assert.Equal(1, Audio(Program.gate).playCount);
        Assert.Equal(Volume(0.5f), Audio(Program.gate).volume, 5);
    }

    [Fact]
    public void LocationSoundsAlternateEveryTwoSeconds()
    {
        Open("Level1");
        // The left sound plays at 1 s, the right at 2 s and the left again at 3 s, so each sound
        // plays every two seconds, in turn.
        Engine.RunFrame(1);
        Assert.Equal(1, Audio(Program.leftSound).playCount);
        Assert.Equal(0, Audio(Program.rightSound).playCount);
        Assert.Equal(Volume(0.6f), Audio(Program.leftSound).volume, 5);
        Engine.RunFrame(1);
        Assert.Equal(1, Audio(Program.rightSound).playCount);
        Engine.RunFrame(1);
        Assert.Equal(2, Audio(Program.leftSound).playCount);
        Assert.Equal(1, Audio(Program.rightSound).playCount);
    }

    [Fact]
    public void GameManagerKeepsOneInstanceAndFindsThePlayer()
    {
        Open("Level1");
        GameManager instance = Program.manager.GetComponent<GameManager>();
        Assert.Same(instance, GameManager.instance);
        Assert.Same(Program.player, instance.player);

        // A second GameManager is destroyed in its first frame, and the first instance stays.
        GameObject second = new GameObject("second");
        second.AddComponent<GameManager>();
        Engine.RunFrame(0);
        Assert.True(second == null);
        Assert.Same(instance, GameManager.instance);
    }
}
