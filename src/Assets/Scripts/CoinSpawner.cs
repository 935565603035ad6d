/*
 * Spawns coin rows forever from this object's position. Every 3 to 5 seconds it picks a height and
 * a lane, and a second coroutine places three coins 0.2 seconds apart there. Player shifts this
 * spawner forward along z, so each row starts at the spawner's current z.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class CoinSpawner : MonoBehaviour
{
    public Coin coin; // Reference to the object to spawn

    float spawnInterval;

    float coin_y_1 = 3f;
    float coin_y_2 = 6f;
    float coin_x_1 = -2f;
    float coin_x_2 = 0f;
    float coin_x_3 = 2f;

    void Start()
    {
        StartCoroutine(SpawnCoroutine());
    }

    IEnumerator SpawnCoroutine()
    {
        while (true)
        {
            // With int arguments Random.Range excludes the maximum, so the wait is 3, 4 or 5 whole
            // seconds.
            spawnInterval = Random.Range(3, 6);

            //random coin spawn location x, y
            int randy = Random.Range(0, 50);
            // randy is 0 to 49 and randx is 0 to 59. A randy of 1 to 25 picks the lower height; 0
            // or 26 to 49 picks the upper. A randx of 1 to 20 picks the left lane and 21 to 40 the
            // middle. Because 0 fails both tests, 0 or 41 to 59 falls through to the right lane.
            int randx = Random.Range(0, 60);
            if (randy>0 && randy<=25){
                if (randx > 0 && randx <= 20)
                {
                    StartCoroutine(SpawnCoinsCoroutine(0, coin_x_1, transform.position.z));
                }
                else if (randx > 20 && randx <= 40)
                {
                    StartCoroutine(SpawnCoinsCoroutine(0, coin_x_2, transform.position.z));
                }
                else
                {
                    StartCoroutine(SpawnCoinsCoroutine(0, coin_x_3, transform.position.z));
                }
            }
            else
            {
                if (randx > 0 && randx <= 20)
                {
                    StartCoroutine(SpawnCoinsCoroutine(1, coin_x_1, transform.position.z));
                }
                else if (randx > 20 && randx <= 40)
                {
                    StartCoroutine(SpawnCoinsCoroutine(1, coin_x_2, transform.position.z));
                }
                else
                {
                    StartCoroutine(SpawnCoinsCoroutine(1, coin_x_3, transform.position.z));
                }
            }

            yield return new WaitForSeconds(spawnInterval);
        }
    }

    /// <summary>
    /// coin_y selects a height, 0 for coin_y_1 (3) or 1 for coin_y_2 (6); it is not a coordinate.
    /// All three coins use the x and z captured when the row began, so their spacing comes only
    /// from the 0.2 second delay while earlier coins keep moving.
    /// </summary>
    IEnumerator SpawnCoinsCoroutine(int coin_y, float coin_x, float coin_z)
    {
        for (int i = 0; i < 3; i++)
        {
            //spawn coin
            if (coin_y == 0)
            {
                var coinIns = Instantiate(coin, transform.position, Quaternion.identity);
                // The copy is activated explicitly, so the template referenced by coin can stay
                // inactive in the scene.
                coinIns.gameObject.SetActive(true);
                coinIns.transform.rotation = coin.transform.rotation;
                coinIns.transform.localScale = coin.transform.localScale;
                // The spawner's position only seeds Instantiate. The final position is overwritten
                // with the lane x, the chosen height and the saved z.
                coinIns.transform.position = new Vector3(coin_x, coin_y_1, coin_z);
            }
            else if (coin_y == 1)
            {
                var coinIns = Instantiate(coin, transform.position, Quaternion.identity);
                coinIns.gameObject.SetActive(true);
                coinIns.transform.rotation = coin.transform.rotation;
                coinIns.transform.localScale = coin.transform.localScale;
                coinIns.transform.position = new Vector3(coin_x, coin_y_2, coin_z);
            }
            

            yield return new WaitForSeconds(0.2f);
        }
    }
}
