/*
 * Runs the player each frame in this order: snap onto a lane, count the grace period after a hit,
 * shift track pieces ahead, keep forward velocity, read A/D lane changes and Jump, and end jumps
 * at a set height. Lane changes run as MoveToPos coroutines tracked in activeCoroutines, so a new
 * move can stop the old one. A trigger tagged SubwayHead ends the game through GameManager. Side
 * triggers push the player one lane back, spawn the guard, cost a life and restart the grace
 * period. Whether the player is grounded comes from collisions tagged Ground or Train.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    public Guard guard;
    /// <summary>
    /// Sideways speed used only by MoveToPos for lane changes.
    /// </summary>
    float moveSpeed = 15f;
    /// <summary>
    /// Constant forward speed along transform.forward, reapplied every grounded frame and kept
    /// during jumps.
    /// </summary>
    float autoMoveSpeed = 5f;
    float jumpForce = 20f;
    /// <summary>
    /// Height gained above take-off at which Update cuts the upward velocity.
    /// </summary>
    float jumpDistance = 3f;

    bool isMoving = false;
    bool isJumping=false;
    float initialPositionY;
    Rigidbody rb;
    Animator animator;
    bool isGrounded;

    public int player_pos; // -1 is left, 0 is mid, 1 is right

    public GameObject rail1;
    public GameObject rail2;
    public GameObject rail3;
    
    /// <summary>
    /// z at which the next 20-unit shift of rails and spawners happens; it starts at 20 and grows
    /// by 20.
    /// </summary>
    float lastPos=20;
    /// <summary>
    /// z at which one ground plane is next moved 1000 units ahead; it grows by 500 each time.
    /// </summary>
    float distanceToNextMove = 500;
    /// <summary>
    /// 1 means plane2 moved last, so plane1 moves next; the value alternates between 1 and 0.
    /// </summary>
    int lastPlaneMoved=1;
    float distanceToMove = 1000;
    public GameObject despawnWall;
    public GameObject spawnPoint1;
    public GameObject spawnPoint2;
    public GameObject spawnPoint3;
    public GameObject coinSpawner;
    public GameObject objPlane1;
    public GameObject objPlane2;
    float timer = 0f;
    bool isCounting=false;
    /// <summary>
    /// After 7 seconds with lives at 1, lives go back to 2. The guard is hidden at 5 seconds.
    /// </summary>
    float gracePeriod = 7f;
    bool isHideGuard=false;

    /// <summary>
    /// Only coroutines started through StartCustomCoroutine are kept here, so
    /// StopAllCustomCoroutines halts lane moves and nothing else.
    /// </summary>
    private List<Coroutine> activeCoroutines = new List<Coroutine>();
    void Start()
    {
        // Time.timeScale persists across scene loads, so a run started after losing or pausing
        // would otherwise stay frozen at 0.
        Time.timeScale = 1f;
        player_pos = 0;
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody>();
        initialPositionY = transform.position.y;
        // Lives drop to 1 at once and a grace period starts. Update then hides the guard after 5
        // seconds and restores 2 lives after 7.
        GameManager.Instance.LoseLife();
        StartGracePeriod();
    }

    void StartCustomCoroutine(IEnumerator routine)
    {
        Coroutine coroutine = StartCoroutine(routine);
        activeCoroutines.Add(coroutine);
    }

    void StopAllCustomCoroutines()
    {
        foreach (Coroutine coroutine in activeCoroutines)
        {
            if (coroutine != null)
                StopCoroutine(coroutine);
        }
        // Clearing the list stops stale handles from piling up across lane changes.
        activeCoroutines.Clear();
    }

    /// <summary>
    /// Steps x toward the lane by moveSpeed*deltaTime each frame and loops until x equals x_pos
    /// exactly. It relies on checkMoving in Update to snap x once it is within 0.1. For example,
    /// with steps of 0.3 from 0, x reaches -1.8, then -2.1; the next Update pulls it to -2 and the
    /// loop ends.
    /// </summary>
    private IEnumerator MoveToPos(float x_pos)
    {
        while (transform.position.x!=x_pos)
        {
            if (x_pos==-2)
            {
                if (transform.position.x < x_pos)
                {
                    float moveDistance = moveSpeed * Time.deltaTime; // Calculate move distance
                    // Translate uses local axes by default, so right here is the player's own
                    // right.
                    transform.Translate(Vector3.right * moveDistance); // Use the calculated distance
                    yield return null; // Change to WaitForSeconds if you want a delay in the movement
                }
                else if (transform.position.x > x_pos)
                {
                    float moveDistance = moveSpeed * Time.deltaTime; // Calculate move distance
                    transform.Translate(Vector3.left * moveDistance); // Use the calculated distance
                    yield return null; // Change to WaitForSeconds if you want a delay in the movement
                }
            }
            else if(x_pos == 0)
            {
                if (transform.position.x < x_pos)
                {
                    float moveDistance = moveSpeed * Time.deltaTime; // Calculate move distance
                    transform.Translate(Vector3.right * moveDistance); // Use the calculated distance
                    yield return null; // Change to WaitForSeconds if you want a delay in the movement
                }
                else if (transform.position.x > x_pos)
                {
                    float moveDistance = moveSpeed * Time.deltaTime; // Calculate move distance
                    transform.Translate(Vector3.left * moveDistance); // Use the calculated distance
                    yield return null; // Change to WaitForSeconds if you want a delay in the movement
                }
            }
            else if (x_pos == 2)
            {
                if (transform.position.x < x_pos)
                {
                    float moveDistance = moveSpeed * Time.deltaTime; // Calculate move distance
                    transform.Translate(Vector3.right * moveDistance); // Use the calculated distance
                    yield return null; // Change to WaitForSeconds if you want a delay in the movement
                }
                else if (transform.position.x > x_pos)
                {
                    float moveDistance = moveSpeed * Time.deltaTime; // Calculate move distance
                    transform.Translate(Vector3.left * moveDistance); // Use the calculated distance
                    yield return null; // Change to WaitForSeconds if you want a delay in the movement
                }
            }

        }
    }

    /// <summary>
    /// Velocity is set directly rather than adding force: the player keeps forward speed and rises
    /// at 20 units per second. The take-off height is recorded for the end check in Update.
    /// </summary>
    void Jump()
    {
        // Apply an upward force for both vertical and horizontal jump
        rb.velocity = transform.forward * autoMoveSpeed + Vector3.up * jumpForce;
        isJumping = true;
        initialPositionY = transform.position.y;
    }

    void checkMoving() 
    {

        // correction
        if (Math.Abs(transform.position.x - -2) < 0.1f && player_pos==-1)
        {
            transform.position = new Vector3(-2, transform.position.y, transform.position.z);
        }
        else if (Math.Abs(transform.position.x - 0) < 0.1f && player_pos==0)
        {
            transform.position = new Vector3(0, transform.position.y, transform.position.z);
        }
        else if (Math.Abs(transform.position.x - 2) < 0.1f && player_pos==1)
        {
            transform.position = new Vector3(2, transform.position.y, transform.position.z);
        }

        // isMoving is derived from x alone: true whenever x is not exactly on a lane. This blocks
        // lane keys and jumping until the move finishes.
        if (transform.position.x==-2)
        {
            isMoving = false;
        }
        else if(transform.position.x == 0)
        {
            isMoving = false;
        }
        else if (transform.position.x == 2)
        {
            isMoving = false;
        }
        else
        {
            isMoving = true;
        }      
    }

    /// <summary>
    /// Shifts by exactly 20, matching the lastPos step, so these objects stay a fixed distance
    /// ahead.
    /// </summary>
    void MoveObj(GameObject obj)
    {
        obj.transform.position += new Vector3(0, 0, 20);
    }

    /// <summary>
    /// Runs only when a 20-unit mark is crossed; 500 is a multiple of 20, so each plane mark is
    /// reached. At z 500 plane1 moves 1000 ahead, at 1000 plane2 does, at 1500 plane1 again.
    /// </summary>
    void MovePlane()
    {
        if (transform.position.z >= distanceToNextMove)
        {
            distanceToNextMove += 500;
            if (lastPlaneMoved == 1)
            {
                lastPlaneMoved = 0;
                objPlane1.transform.position += new Vector3(0, 0, distanceToMove);
            }
            else if (lastPlaneMoved == 0)
            {
                lastPlaneMoved = 1;
                objPlane2.transform.position += new Vector3(0, 0, distanceToMove);
            }
        }
    }
    

    // Update is called once per frame
    void Update()
    {
     
        checkMoving();

        
        if (isCounting)
        {
            timer += Time.deltaTime;

            if (timer>=5 && GameManager.Instance.lives==1)
            {
                // isHideGuard limits HideGuard to one call per grace period, although this check
                // passes on every frame after 5 seconds.
                if (!isHideGuard)
                {
                    guard.HideGuard();
                    isHideGuard = true;
                }
            }

            // Clearing timer and isCounting makes the restore happen once; the next side hit
            // starts a fresh count.
            if (timer >= gracePeriod && GameManager.Instance.lives == 1)
            {
                // Grace period ended, restore lives
                GameManager.Instance.lives = 2;
                timer = 0f;
                isCounting = false;
            }
        }
        
        // Each 20-unit mark crossed on z moves the rails, despawn wall, spawn points and coin
        // spawner forward by 20.
        if (transform.position.z >= lastPos)
        {
            lastPos += 20;
            MoveObj(rail1);
            MoveObj(rail2);
            MoveObj(rail3);
            MoveObj(despawnWall);
            MoveObj(spawnPoint1);
            MoveObj(spawnPoint2);
            MoveObj(spawnPoint3);
            MoveObj(coinSpawner);
            MovePlane();
           
        }
       

        // This runs only when grounded and not rising, and it replaces the whole velocity with
        // forward speed, also zeroing sideways and vertical parts.
        if (!isJumping && isGrounded)
        {
            rb.velocity = transform.forward * autoMoveSpeed;
        }
            
        

        if (!isMoving)
        {

            // The key works only when x sits exactly on a lane and the player is not already at
            // that edge. player_pos changes first, then any running move is stopped and the new
            // one started.
            if (Input.GetKeyDown(KeyCode.A) && player_pos != -1 && (transform.position.x == -2 || transform.position.x == 0 || transform.position.x == 2))
            {
                player_pos--;
                StopAllCustomCoroutines();
                switch (player_pos)
                {
                    case -1:
                        StartCustomCoroutine(MoveToPos(-2));
                        break;
                    case 0:
                        StartCustomCoroutine(MoveToPos(0));
                        break;
                    case 1:
                        StartCustomCoroutine(MoveToPos(2));
                        break;
                }
            }
            else if (Input.GetKeyDown(KeyCode.D) && player_pos != 1 && (transform.position.x == -2 || transform.position.x == 0 || transform.position.x == 2))
            {
                player_pos++;
                StopAllCustomCoroutines();
                switch (player_pos)
                {
                    case -1:
                        StartCustomCoroutine(MoveToPos(-2));
                        break;
                    case 0:
                        StartCustomCoroutine(MoveToPos(0));
                        break;
                    case 1:
                        StartCustomCoroutine(MoveToPos(2));
                        break;
                }

            }


        }
        // End the jump once the jump height is reached
        if (isJumping)
        {
            float curHeight = Mathf.Abs(initialPositionY - transform.position.y);
            // The jump ends when the height gained is within 0.2 of jumpDistance plus the take-off
            // y. From y 0, that means between 2.8 and 3.2 units up.
            if (Mathf.Abs(jumpDistance + initialPositionY - curHeight) <= 0.2f)
            {
                isJumping = false;
                // Only vertical velocity is cleared, so gravity brings the player down while
                // forward motion continues.
                rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
            }         
        }

        if (Input.GetButtonDown("Jump") && isGrounded && !isJumping && !isMoving)
        {
            Jump();
            // isGrounded is cleared at once so the next frame's forward-velocity reset cannot
            // overwrite the jump before the collision exit arrives.
            isGrounded = false;           
        }

        if (isGrounded)
        {
            animator.SetBool("isRunning", true);
        }        
    }

    /// <summary>
    /// Restarts the count from zero and allows the guard to be hidden again in this period.
    /// </summary>
    void StartGracePeriod()
    {
        timer = 0f;
        isCounting = true;
        isHideGuard = false;
    }

    void OnTriggerEnter(Collider collider)
    {
        // A front hit ends the game immediately, regardless of lives.
        if (collider.gameObject.CompareTag("SubwayHead"))
        {
            GameManager.Instance.LoseGame();
        }
        else if (collider.gameObject.CompareTag("SubwaySideLeft"))
        {
            // Pushes the player one lane left, away from the train's side, unless already in the
            // leftmost lane.
            if (player_pos != -1)
            {
                StopAllCustomCoroutines();
                player_pos--;
                switch (player_pos)
                {
                    case -1:
                        StartCustomCoroutine(MoveToPos(-2));
                        break;
                    case 0:
                        StartCustomCoroutine(MoveToPos(0));
                        break;
                    case 1:
                        StartCustomCoroutine(MoveToPos(2));
                        break;
                }
            }
                // These run even at the edge lane, when no push happened.
                guard.SpawnGuard();
                GameManager.Instance.LoseLife();
                StartGracePeriod();
            
        }
        else if (collider.gameObject.CompareTag("SubwaySideRight"))
        {
            // Mirror of the left case: pushes one lane right unless already rightmost.
            if (player_pos != 1)
            {
                StopAllCustomCoroutines();
                player_pos++;
                switch (player_pos)
                {
                    case -1:
                        StartCustomCoroutine(MoveToPos(-2));
                        break;
                    case 0:
                        StartCustomCoroutine(MoveToPos(0));
                        break;
                    case 1:
                        StartCustomCoroutine(MoveToPos(2));
                        break;
                }
            }
                // As on the left side, the guard, life loss and new grace period happen whether or
                // not the player was pushed.
                guard.SpawnGuard();
                GameManager.Instance.LoseLife();
                StartGracePeriod();
            
        }

    }

    void OnCollisionStay(Collision collision)
    {
        // Stay fires on every physics step of contact, so a clear from leaving one tagged surface
        // is set again while another is still touched.
        if (collision.gameObject.CompareTag("Ground") || collision.gameObject.CompareTag("Train"))
        {
            isGrounded = true; 
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.CompareTag("Ground") || collision.gameObject.CompareTag("Train"))
        {
            isGrounded = false;
        }
    }

}
