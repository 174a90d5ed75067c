/*
 * Lifts a Player-tagged object upward on entry; at 60 frames per second the default speed moves it
 * about 16.7 units.
 */
using UnityEngine;

public class FlyTrapTrigger : MonoBehaviour
{
    public float speed = 1000f;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Debug.Log("player detected");
            other.transform.position += Vector3.up * speed * Time.deltaTime;
        }
    }
}
