/*
 * Runs a level's countdown, the eyes-open or closed state and the death counter. Each frame the
 * elapsed time shows as a minutes:seconds countdown, and reaching the limit counts a death and
 * reloads the scene. Releasing E flips the eyes, and sightFactor drifts toward 1 while they are
 * open and toward 0 while closed; other scripts read it through GetSightFactor to scale their
 * volume. Global.numOfDeaths set to -1 marks a fresh start: the next Start sees it and calls
 * KillPlayer, which brings it to 0 through one extra reload.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManagerScript : MonoBehaviour
{
    private const float ToggleHoldTime = 0.2f;
    private const float ActivateSightTime = 10.0f;
    private const float ActivateHearingTime = 10.0f;
    private int numOfMinutesRemaining; //necessary to help parse time.
    public float levelTimeLimit = 300.0f; //5 minutes
    public Text timerText;
    public Text deathsText;
    public Text successText;
    public Image successImage;

    private float timeEyes;
    private bool eyesOpen;
    private float sightFactor;
    private bool eyeToggleInitiated;
    private float elapsedTime;
    private bool gamefinished;

    // Start is called before the first frame update
    void Start()
    {
        timeEyes = 0.0f;
        eyesOpen = true;
        sightFactor = 0.0f;
        // Example: 300 s gives 5 minutes with nothing left over, shown as 5:00.00.
        numOfMinutesRemaining = Mathf.FloorToInt(levelTimeLimit / 60f);
        timerText.text = numOfMinutesRemaining.ToString("0") + ":" + (levelTimeLimit - (numOfMinutesRemaining * 60)).ToString("00.00");
        eyeToggleInitiated = false;
        elapsedTime = 0.0f;
        gamefinished = false;

        if (Global.numOfDeaths == -1)
        {
            KillPlayer();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!gamefinished)
        {
            deathsText.text = "Deaths: " + Global.numOfDeaths;
            timeEyes += Time.deltaTime;
            elapsedTime += Time.deltaTime;

            // With a limit of one second or less, elapsed time is held at zero, so the countdown
            // never reaches the kill below.
            if (levelTimeLimit <= 1.0f)
            {
                elapsedTime = 0.0f;
            }
            SetSightFactor();
            // Example: a limit of 300 with 75.5 s elapsed leaves 224.5 s, so 3 minutes and 44.50
            // seconds, shown as 3:44.50.
            numOfMinutesRemaining = Mathf.FloorToInt(((levelTimeLimit - elapsedTime) / 60f));
            timerText.text = numOfMinutesRemaining.ToString("0") + ":" 
                + (levelTimeLimit - elapsedTime - (numOfMinutesRemaining * 60)).ToString("00.00");

            if (elapsedTime >= levelTimeLimit)
            {
                timerText.text = "0.00";
                KillPlayer();
            }

            // Holding E only arms the toggle; the flip happens on the first frame E is up, so one
            // press toggles once however long it is held.
            if (Input.GetKey(KeyCode.E))
            { // Event based input; begin the toggle 
                eyeToggleInitiated = true;
            }
            else
            {
                if (eyeToggleInitiated)
                {
                    toggleEyes();
                }
            }
        }

        // R is read even after GameSuccess, so it replays with the counter going from -1 to 0.
        if (Input.GetKeyDown(KeyCode.R))
        {
            KillPlayer();
        }

        if (Input.GetKey(KeyCode.Q))
        {
            if (SceneManager.GetActiveScene().name == "main")
            {
                StartGame();
            }
        }
    }

    public void OpenEyes()
    {
        eyesOpen = true;
        timeEyes = 0;
    }

    public void CloseEyes()
    {
        eyesOpen = false;
        timeEyes = 0;
    }

    /// <summary>
    /// Toggle eyes open or closed.
    /// </summary>

    void toggleEyes()
    {
        if (eyesOpen)
        {
            CloseEyes();
        }
        else
        {
            OpenEyes();
        }
        eyeToggleInitiated = false;
    }

    void SetSightFactor()
    {
        if (eyesOpen)
        {
            // Going from fully closed to fully open takes ten seconds with eyes open.
            sightFactor += Time.deltaTime / ActivateSightTime;
            if (sightFactor >= 1.0f) { sightFactor = 1.0f; } // Hold Max
        }
        else { // Eyes are now closed
            sightFactor -= Time.deltaTime / ActivateSightTime;
            if (sightFactor <= 0.0f) { sightFactor = 0.0f; } // Hold Min
        }
    }

    public float GetSightFactor()
    {
        return sightFactor;
    }

    public bool GetEyesOpen()
    {
        return eyesOpen;
    }

    public void KillPlayer()
    {
        Global.numOfDeaths++;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void StartGame()
    {
        Global.numOfDeaths = -1;
        SceneManager.LoadScene("Level1");
    }

    public void GameSuccess()
    {
        successImage.color = Color.white;
        successText.text = "Congratulations! You have escaped the dungeon with " 
            + timerText.text + " of time remaining.\r\nPress 'R' to replay.";
        gamefinished = true;
        Global.numOfDeaths = -1;
    }
}
