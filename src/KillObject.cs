using UnityEngine;

public class KillObject : MonoBehaviour
{
    public float lifeTime = 1.0f;

    // Use this for initialization
    void Start()
    {
        // The whole object is destroyed lifeTime seconds after it starts.
        Destroy(gameObject, lifeTime);
    }
}
