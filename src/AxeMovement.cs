/*
 * Swings an object back and forth between two transforms, reversing on arrival and playing its
 * audio at each end; volume falls as the game manager's sight factor rises, so the sound is
 * loudest with eyes closed.
 */
using UnityEngine;

public class AxeMovement : MonoBehaviour
{
    public Transform startPoint;
    public Transform endPoint;
    public float speed = 3f;
    public bool hasReached;
	public float MaxVolume = 0.6f;
	public GameObject gameManager;

	// Update is called once per frame
	void Update()
    {
		GetComponent<AudioSource>().volume = (1 - gameManager.GetComponent<GameManagerScript>().GetSightFactor()) * MaxVolume;
		// MoveTowards lands exactly on the target, so these equality tests catch each arrival once
		// before the next step moves away.
		if (transform.position == endPoint.position)
        {
            hasReached = true;
			GetComponent<AudioSource>().Play();
		}

        else if (transform.position == startPoint.position)
        {
            hasReached = false;
			GetComponent<AudioSource>().Play();
		}
        MoveFunction();
        
    }

    void MoveFunction()
    {
        float step = speed  * Time.deltaTime;

        if (!hasReached)
        {
            transform.position = Vector3.MoveTowards(transform.position, endPoint.position, step);
        }
        else if (hasReached)
        {
            transform.position = Vector3.MoveTowards(transform.position, startPoint.position, step);
        }
      
    }
}
