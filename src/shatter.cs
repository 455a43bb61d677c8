/*
 * When the player hits this obstacle, it is replaced with a fractured copy at the same pose and
 * the game drops into slow motion.
 */
using UnityEngine;

public class shatter : MonoBehaviour
{
    public GameObject fracturedObstacle;
    float fixedDeltaTime;
    public GameManager gameManager;

    void OnCollisionEnter(Collision collision)
    {
        fixedDeltaTime = Time.fixedDeltaTime;
        if(collision.gameObject.tag == "Player")
        {
            Instantiate(fracturedObstacle, transform.position, transform.rotation);
            Destroy(gameObject);

            // Slow Down the Time
            if (Time.timeScale == 1f)
            {
                Time.timeScale = 0.4f;
            }
        }
    }
}
