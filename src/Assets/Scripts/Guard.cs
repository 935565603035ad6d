/*
 * Moves a guard toward the player every frame inside a coroutine. It runs at 8 units per second,
 * drops to 5 within 2 units, and to 4 after HideGuard. SpawnGuard, called from Player when a
 * SubwaySide trigger is hit, places the guard 5 units behind the player in the lane matching
 * player_pos and activates it. HideGuard deactivates it 1.8 seconds later. Deactivating a
 * GameObject stops its coroutines, which is why SpawnGuard starts the follow loop again.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Guard : MonoBehaviour
{
    public Player player;
    float moveSpeed = 8f;
    float slowdownDistance = 2f;
    float currentSpeed;
    bool isSlowDown=false;
    

    public void HideGuard()
    {
        // The slow flag overrides the distance check for the 1.8 seconds before the guard
        // disappears.
        isSlowDown = true;
        StartCoroutine(Hide());
    }

    IEnumerator Hide()
    {
        yield return new WaitForSeconds(1.8f);
        gameObject.SetActive(false);

    }

    public void SpawnGuard()
    {
        isSlowDown = false;
        // Lanes -1, 0 and 1 map to x of -2, 0 and 2. Any other value skips placement and leaves
        // the guard where it was.
        switch (player.player_pos)
        {
            case -1:
                transform.position = new Vector3(-2, 0, player.transform.position.z - 5);
                break;
            case 0:
                transform.position = new Vector3(0, 0, player.transform.position.z - 5);
                break;
            case 1:
                transform.position = new Vector3(2, 0, player.transform.position.z - 5);
                break;
        }

        gameObject.SetActive(true);
        StartCoroutine(FollowPlayerWithDelay());

    }

    void Start()
    {
        currentSpeed = moveSpeed;
        StartCoroutine(FollowPlayerWithDelay());
        
       

    }

    IEnumerator FollowPlayerWithDelay()
    {
        while (true) // Continuous loop for following the player
        {
            Vector3 direction = (player.transform.position - transform.position).normalized;
            float distanceToPlayer = Vector3.Distance(transform.position, player.transform.position);
            // The speed is chosen again every frame. For example, 1.5 units from the player and
            // not hidden gives 5; 3 units away gives 8.
            if (isSlowDown)
            {
                currentSpeed = 4;
            }
            else
            {
                if (distanceToPlayer < slowdownDistance)
                {
                    currentSpeed = 5;
                }
                else
                {
                    currentSpeed = moveSpeed;
                }
            }
            // Move towards the player
            transform.Translate(direction * currentSpeed * Time.deltaTime);

            // Yielding null resumes next frame; deltaTime keeps the movement per second.
            yield return null;
        }
    }

}
