/*
 * Moves a train along its local up axis, expressed in world space, at 5 units per second, and
 * destroys it when it reaches the despawn wall.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Train : MonoBehaviour
{
    float moveSpeed = 5f;

    void Update()
    {
        Vector3 moveDirection = transform.TransformDirection(Vector3.up);
        transform.Translate(moveDirection * moveSpeed * Time.deltaTime, Space.World);
    }
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.CompareTag("DespawnWall"))
        {
            Destroy(gameObject);
        }
    }
}
