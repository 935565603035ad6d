using UnityEngine;

public class MoveWithPlayer : MonoBehaviour
{
    public Transform target;
    

    // LateUpdate is called after Update each frame
    void LateUpdate()
    {
        if (target != null)
        {
            // Match the player's position
            transform.position = target.position;
        }
    }
}
