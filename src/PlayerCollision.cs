using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
    public PlayerMvmnt Movement;
    GameManager gameManager;

    private void Awake()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    // Run on collision
    void OnCollisionEnter(Collision collision)
    {
        // if the player collided with the specific tag
        if(collision.gameObject.tag == "Obstacle")
        {
            // Disables steering first so no more input forces apply before the restart.
            Movement.enabled = false;
            gameManager.EndGame();
        }
    }
}
