// The example program: it does the engine's and the scenes' part for the scripts in src/, through the
// stand-in of stubs/UnityEngine. It builds each scene that the stand-in loads, then takes typed
// commands, one a line, and prints after each what the scene holds.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Length in seconds of each frame that "wait" and "press" run; "wait 0.5" becomes
    /// Math.Round(0.5 / 0.02) = 25 frames.
    /// </summary>
    public const float FrameLength = 0.02f;
    /// <summary>
    /// Build assigns these each time it builds a scene. Fields that the current scene does not set
    /// keep the objects of an earlier build, and once destroyed those compare equal to null through
    /// the overloaded operator.
    /// </summary>
    public static GameObject manager, player, mainCamera, axe, plate, trapA, trapB, ghost, floorSwitch, flyTrap, gate, leftSound, rightSound;
    public static Slider healthbar;

    public static void Main(string[] args)
    {
        // The first argument names the scene, and "main" is used when there is none.
        Open(args.Length > 0 ? args[0] : "main");
        Console.WriteLine(State());
        string line;
        // One command a line, until the input ends.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Do(line);
            }
            catch (SystemException)
            {
                Console.WriteLine("can't read: " + line);
                continue;
            }
            Console.WriteLine(State());
        }
    }

    // Opens the scene and runs the frames that it needs to start, a fresh run's reload included.
    public static void Open(string scene)
    {
        SceneManager.buildScene = Build;
        SceneManager.LoadScene(scene);
        // The first zero-length frame loads and builds the scene and gives its scripts Awake,
        // Start and Update. The second carries out any load those scripts asked for, so that scene
        // is rebuilt and started too, and Time.time does not move.
        Engine.RunFrame(0);
        Engine.RunFrame(0);
    }

    public static void Do(string line)
    {
        // Runs of spaces give no empty words. A blank line gives an empty array, so FirstOrDefault
        // yields null and falls to the default case.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.FirstOrDefault())
        {
            case "wait":
                // A time under half a frame rounds to zero frames and runs nothing.
                for (int frames = (int)Math.Round(float.Parse(word[1]) / FrameLength); frames > 0; frames--)
                {
                    Engine.RunFrame(FrameLength);
                }
                break;
            case "press":
                // An unknown key name throws here, before any key is held.
                KeyCode key = Enum.Parse<KeyCode>(word[1]);
                // The key stays held for every frame of the wait, so GetKeyDown is true only in
                // the first of them; "press R" holds for one frame and "press R 0.1" for five.
                Input.keysHeld.Add(key);
                Do("wait " + (word.Length > 2 ? word[2] : FrameLength));
                Input.keysHeld.Remove(key);
                // One more frame after release, so the scripts see the key no longer held.
                Engine.RunFrame(FrameLength);
                break;
            case "enter":
                // Only "switch" and "flytrap" name triggers; any other word is a FormatException.
                GameObject trigger = word[1] == "switch" ? floorSwitch : word[1] == "flytrap" ? flyTrap : throw new FormatException();
                // With no third word, the player is the one who enters.
                GameObject who = word.Length < 3 || word[2] == "player" ? player : word[2] == "ghost" ? ghost : throw new FormatException();
                // A destroyed player compares equal to null here, so a dead player triggers
                // nothing.
                if (who != null)
                {
                    trigger?.SendMessage("OnTriggerEnter", who.GetComponent<Collider>());
                }
                break;
            case "plate":
                // The ?. operator tests the reference, not the overloaded ==, so a destroyed
                // object from an earlier build still gets the call, and its scripts then ignore
                // it. Only a field that was never set skips the call.
                plate?.SendMessage("TriggerTrap");
                break;
            case "gate":
                gate?.SendMessage("PlayGateSound");
                break;
            case "exit":
                manager?.SendMessage("GameSuccess");
                break;
            case "hit":
                // The amount goes as the single float argument of takeDamage.
                player?.SendMessage("takeDamage", float.Parse(word[1]));
                break;
            default:
                throw new FormatException();
        }
    }

    public static string State()
    {
        string scene = SceneManager.GetActiveScene().name;
        // Texts of every active object are joined, with line breaks flattened so the state stays
        // on one line.
        string line = scene + " deaths=" + Global.numOfDeaths + " texts=["
            + string.Join(" | ", UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.text.Replace("\r\n", " "))) + "]";
        // Only Level1 builds the objects read below.
        if (scene != "Level1")
        {
            return line;
        }
        GameManagerScript eyes = manager.GetComponent<GameManagerScript>();
        // The player check uses the overloaded ==, so a destroyed player prints "gone". Positions
        // print with two decimals.
        return line + " eyes=" + (eyes.GetEyesOpen() ? "open" : "shut") + " sight=" + eyes.GetSightFactor().ToString("0.000")
            + " player=" + (player == null ? "gone" : player.transform.position.ToString()) + " axe=" + axe.transform.position
            + " ghost=" + ghost.transform.position + " walls=" + trapA.transform.position.z + "/" + trapB.transform.position.z
            + " health=" + healthbar.value + " enemies=" + UnityEngine.Object.FindObjectsOfType<KillObject>().Length
            + " switch=" + (floorSwitch.activeSelf ? "on" : "off") + " camera=" + (mainCamera.activeSelf ? "on" : "off");
    }

    // Builds the objects of a scene with the fields wired as the scene wires them.
    public static void Build(string scene)
    {
        // The Timer scene holds only a text box and the timer script wired to it.
        if (scene == "Timer")
        {
            GameObject textBox = New("textBox");
            textBox.AddComponent<Text>();
            New("timer").AddComponent<GameTimerScript>().textBox = textBox;
            return;
        }
        // Every other scene, "main" included, gets the HUD manager with its four UI fields.
        manager = New("manager");
        GameManagerScript hud = manager.AddComponent<GameManagerScript>();
        hud.timerText = New("timerText").AddComponent<Text>();
        hud.deathsText = New("deathsText").AddComponent<Text>();
        hud.successText = New("successText").AddComponent<Text>();
        hud.successImage = New("successImage").AddComponent<Image>();
        if (scene != "Level1")
        {
            return;
        }
        manager.AddComponent<GameManager>();
        player = New("player");
        // The tag lets GameObject.FindGameObjectWithTag find this object.
        player.tag = "Player";
        player.AddComponent<Collider>();
        Player health = player.AddComponent<Player>();
        // The static field and the Player script share one Slider, which starts full at 1.
        health.healthbar = healthbar = New("healthbar").AddComponent<Slider>();
        healthbar.value = 1;
        health.mainCamera = mainCamera = New("mainCamera");
        // Starts inactive; the tests show lethal damage turning it on.
        mainCamera.SetActive(false);
        // The axe starts on its start point, 4 units along x from its end point.
        axe = New("axe", 0, 2, 0);
        axe.AddComponent<AudioSource>();
        AxeMovement swing = axe.AddComponent<AxeMovement>();
        swing.startPoint = New("startPoint", 0, 2, 0).transform;
        swing.endPoint = New("endPoint", 4, 2, 0).transform;
        swing.gameManager = manager;
        plate = New("plate");
        plate.AddComponent<AudioSource>();
        PressurePlateScript trap = plate.AddComponent<PressurePlateScript>();
        // The walls start 4 apart along z.
        trap.trapA = trapA = New("trapA", 0, 0, 10);
        trap.trapB = trapB = New("trapB", 0, 0, 14);
        trap.player = player;
        trap.gameManager = manager;
        ghost = New("ghost", 0, 1, 20);
        ghost.AddComponent<Collider>();
        GhostMovementScript patrol = ghost.AddComponent<GhostMovementScript>();
        patrol.minPointOnAxis = New("minPoint", -2, 0, 20);
        patrol.maxPointOnAxis = New("maxPoint", 2, 0, 20);
        // A prefab outside the scene runs no frames and FindObjectsOfType never counts it, so the
        // enemy count in State covers only the spawner's clones.
        GameObject enemy = new GameObject("enemy", false);
        enemy.AddComponent<KillObject>();
        New("spawner", 5, 0, 0).AddComponent<EnemySpawner>().enemy = enemy;
        floorSwitch = New("switch");
        floorSwitch.AddComponent<FloorTriggerSwitch>();
        flyTrap = New("flytrap");
        flyTrap.AddComponent<FlyTrapTrigger>();
        gate = New("gate");
        gate.AddComponent<AudioSource>();
        gate.AddComponent<GateSoundScript>().gameManager = manager;
        leftSound = LocationSound("leftSound", true);
        rightSound = LocationSound("rightSound", false);
    }

    static GameObject New(string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject created = new GameObject(name);
        created.transform.position = new Vector3(x, y, z);
        return created;
    }

    /// <summary>
    /// Must run after manager is set, since each sound script gets the manager of the current
    /// build.
    /// </summary>
    static GameObject LocationSound(string name, bool isLeftSound)
    {
        GameObject sound = New(name);
        LocationSoundScript script = sound.AddComponent<LocationSoundScript>();
        script.isLeftSound = isLeftSound;
        script.audio = sound.AddComponent<AudioSource>();
        script.gameManager = manager;
        return sound;
    }
}
