using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Same eye and timer logic as GameManagerScript, with a fixed 30 s limit and seconds-only display;
/// KillPlayer counts the death and reloads the scene.
/// </summary>
public class GameTimerScript : MonoBehaviour
{
    private const float ToggleHoldTime = 0.2f;
    private const float ActivateSightTime = 10.0f;
    private const float ActivateHearingTime = 10.0f;
    public const float levelTimeLimit = 30.0f;
    private float timeEyes;
    private bool eyesOpen;
    private float sightFactor;
    private bool eyeToggleInitiated;
    private float elapsedTime;
    public GameObject textBox;
    private Text timerText;

    // Start is called before the first frame update
    void Start()
    {
        timeEyes = 0.0f;
        eyesOpen = true;
        sightFactor = 0.0f;
        timerText = textBox.GetComponent<Text>();
        timerText.text = levelTimeLimit.ToString("00.00");
        eyeToggleInitiated = false;
        elapsedTime = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        timeEyes += Time.deltaTime;
        elapsedTime += Time.deltaTime;
        SetSightFactor();

        // Example: 12.3 s elapsed shows "17.70".
        timerText.text = (levelTimeLimit - elapsedTime).ToString("00.00");

        // Once the limit passes the countdown shows "0.00" and the reload starts it again.
        if (elapsedTime >= levelTimeLimit)
        {
            timerText.text = "0.00";
            KillPlayer();
        }

        // The toggle fires when E is released, once per press.
        if (Input.GetKey(KeyCode.E))
        { // Event based input; begin the toggle 
            eyeToggleInitiated = true;
        }
        else {
            if (eyeToggleInitiated)
            {
                toggleEyes();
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
            // Takes ActivateSightTime (10 s) to go from fully closed to full sight.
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
}
