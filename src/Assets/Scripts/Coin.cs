/*
 * Moves a coin at 5 units per second and gives one point through GameManager when the player
 * touches it. The coin is removed on pickup or at the despawn wall.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Coin : MonoBehaviour
{
    float moveSpeed = 5f;
    
    void Update()
    {
        // Local back is converted to world space, so the coin's rotation decides which way it
        // travels.
        Vector3 moveDirection = transform.TransformDirection(Vector3.back);
        transform.Translate(moveDirection * moveSpeed * Time.deltaTime, Space.World);

    }
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.CompareTag("Player"))
        {
            GameManager.Instance.AddScore(1);
            Destroy(gameObject);

        }
        else if (collider.gameObject.CompareTag("DespawnWall"))
        {
            Destroy(gameObject);
        }
    }
}
