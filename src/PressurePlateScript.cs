/*
 * Drives two traps toward each other along z once TriggerTrap is called, with volume tied to the
 * sight factor, and snaps both back to their start positions after they have swapped places.
 */
using UnityEngine;

public class PressurePlateScript : MonoBehaviour
{
    public GameObject trapA;
    public GameObject trapB;
    public GameObject player;
    bool isTriggered;
    Vector3 trapA_startPos;
    Vector3 trapB_startPos;
    public float trapSpeed = 2.5f;
    public float MaxVolume = 0.6f;
    public GameObject gameManager;

    // Start is called before the first frame update
    void Start()
    {
        isTriggered = false;
        trapA_startPos = trapA.transform.position;
        trapB_startPos = trapB.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<AudioSource>().volume = (1 - gameManager.GetComponent<GameManagerScript>().GetSightFactor()) * MaxVolume;
        if (isTriggered)
        {
            trapA.transform.position += new Vector3(0, 0, trapSpeed * Time.deltaTime);
            trapB.transform.position -= new Vector3(0, 0, trapSpeed * Time.deltaTime);
        }
        // The reset needs trapA at or beyond trapB's start z and trapB at or below trapA's; e.g.
        // starts at z 0 and 4 at 2.5 units per second meet this after 1.6 s.
        if (trapA.transform.position.z >= trapB_startPos.z)
        {
            if (trapB.transform.position.z <= trapA_startPos.z)
            {
                isTriggered = false;
                trapA.transform.position = trapA_startPos;
                trapB.transform.position = trapB_startPos;
            }
        }
    }

    public void TriggerTrap()
    {
        isTriggered = true;
        GetComponent<AudioSource>().Play();
    }
}
