using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public Transform player;
    public Vector3 offset;

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Follows in the physics step, so the camera moves in the same ticks as the player.
    /// </summary>
    void FixedUpdate()
    {
        transform.position = player.position + offset;
    }
}
