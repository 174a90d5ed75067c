using UnityEngine;

public class LocationSoundScript : MonoBehaviour
{
    private const float MaxVolume = 0.6f;
    public bool isLeftSound;
    public AudioSource audio;
    public GameObject gameManager;
    private float timePassed;
    // Start is called before the first frame update
    void Start()
    {
        // The left sound starts one second ahead, so left and right alternate, each repeating
        // every two seconds.
        if (isLeftSound)
        {
            timePassed = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        timePassed += Time.deltaTime;
        audio.volume = (1 - gameManager.GetComponent<GameManagerScript>().GetSightFactor()) * MaxVolume;
        if (timePassed >= 2)
        {
            audio.Play();
            timePassed = 0;
        }
    }
}
