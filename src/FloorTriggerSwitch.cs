/*
 * Hides its own object as soon as a Player-tagged collider enters it.
 */
using UnityEngine;

public class FloorTriggerSwitch : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Debug.Log("player entered");
            gameObject.SetActive(false);
        }
    }
}
