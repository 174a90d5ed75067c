/*
 * Slides an object along axis at moveSpeed, reversing when it passes either end marker on every
 * axis component that is non-zero.
 */
using UnityEngine;

public class GhostMovementScript : MonoBehaviour {
    public GameObject maxPointOnAxis;
    public GameObject minPointOnAxis;
    public float moveSpeed = 3f;
    public Vector3 axis = new Vector3(1.0f, 0.0f, 0.0f);

    // Use this for initialization
    void Start () {        
    }
	
	// Update is called once per frame
	void Update () {
        Vector3 newPosition = transform.position;
        newPosition = newPosition + ((moveSpeed * axis) * Time.deltaTime);
        // The new position is still applied after the flip, so it can overshoot a marker by one
        // step; e.g. x 4.98 plus 0.05 lands at 5.03, then heads back.
        if ((newPosition.x >= maxPointOnAxis.transform.position.x || axis.x == 0) && (newPosition.y >= maxPointOnAxis.transform.position.y || axis.y == 0) && (newPosition.z >= maxPointOnAxis.transform.position.z || axis.z == 0)
            || (newPosition.x <= minPointOnAxis.transform.position.x || axis.x == 0) && (newPosition.y <= minPointOnAxis.transform.position.y || axis.y == 0) && (newPosition.z <= minPointOnAxis.transform.position.z || axis.z == 0))
        {
            moveSpeed = -moveSpeed;
        }
        transform.position = newPosition;
    }
}
