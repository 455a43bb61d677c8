/*
 * Drives the player with physics forces each step and ends the game when the player drops below y
 * = -1. setSpeed lets other scripts stop the forward push or restore it.
 */
using UnityEngine;

public class PlayerMvmnt : MonoBehaviour
{

    public float speed = 2000f;
    public float sideSpeed = 500f;
    public float acceleration = 3f;

    public Rigidbody rb;

    void FixedUpdate()
    {
        // Inside FixedUpdate, deltaTime equals the fixed step, so at 0.02 s a speed of 2000 pushes
        // 40 units of force per step.
        rb.AddForce(0, 0, speed * Time.deltaTime);

        if (Input.GetKey("d"))
        {
            // VelocityChange ignores mass, so at 0.02 s a sideSpeed of 500 adds 10 units of
            // sideways velocity per step.
            rb.AddForce(sideSpeed * Time.deltaTime, 0, 0, ForceMode.VelocityChange);
        }

        if (Input.GetKey("a"))
        {
            rb.AddForce(-sideSpeed * Time.deltaTime, 0, 0, ForceMode.VelocityChange);
        }

        if (rb.position.y < -1f)
        {
            // This repeats on every step while below -1, but the gameEnded guard in EndGame counts
            // only the first call.
            FindObjectOfType<GameManager>().EndGame();
        }
    }

    public void setSpeed(float s)
    {
        speed = s;
    }
}
