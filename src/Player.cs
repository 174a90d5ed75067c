using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    private float maxHealth;
    public float health = 100.0f;
    public GameObject mainCamera;
    public Slider healthbar;

    // Start is called before the first frame update
    void Start()
    {
        // Starting health becomes the maximum, so 25 damage from 100 leaves the bar at 0.75.
        maxHealth = health;
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void takeDamage(float dmg)
    {
        health -= dmg;
        healthbar.value = health / maxHealth;
        if (health <= 0)
        {
            // The separate camera is turned on before the player object is destroyed.
            mainCamera.SetActive(true);
            Destroy(this.gameObject);
        }
    }
}
