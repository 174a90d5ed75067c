using UnityEngine;

public class GateSoundScript : MonoBehaviour
{
    public float MaxVolume = 0.5f;
    public GameObject gameManager;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayGateSound()
    {
        // Volume is set only when playback starts, from the sight level at that moment.
        GetComponent<AudioSource>().volume = (1 - gameManager.GetComponent<GameManagerScript>().GetSightFactor()) * MaxVolume;
        GetComponent<AudioSource>().Play();
    }
}
