using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Transform target; // Reference to the player's transform
    public Vector3 offset = new Vector3(0, 1.5f, -3); // Camera offset from the player

    /// <summary>
    /// LateUpdate runs after every Update, so the camera uses the player's position from this
    /// frame.
    /// </summary>
    void LateUpdate()
    {
        if (target != null)
        {
            // Update the camera position to follow the player with offset
            transform.position = target.position + offset;
        }
    }
}
