/*
 * Spawns an active copy of the train template at this object's position immediately, then again
 * every 3 to 10 seconds, forever.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SpawnTrain : MonoBehaviour
{
    public Train train; // Reference to the object to spawn
    public Player player; // Reference to the player

    float spawnInterval;

    void Start()
    {
        StartCoroutine(SpawnCoroutine());
    }

    IEnumerator SpawnCoroutine()
    {
        while (true)
        {
            // With int arguments Random.Range excludes 11, so the wait is 3 to 10 whole seconds.
            spawnInterval = Random.Range(3, 11);
            var trainIns = Instantiate(train, transform.position, Quaternion.identity);
            trainIns.gameObject.SetActive(true);
            trainIns.transform.rotation = train.transform.rotation;
            trainIns.transform.localScale = train.transform.localScale;
            trainIns.transform.position = transform.position;

            yield return new WaitForSeconds(spawnInterval);
        }
    }
}
