/*
 * AI for the second player. Nothing runs while GoalMasterScript.pause is true. Otherwise, each
 * frame Update runs a series of independent rules in order: a height clamp, waypoint tracking with
 * a watchdog for a stuck ball, a jump-and-attack check when the ball is near, jumps from probes
 * over the head with a random radius, a damping kick at the feet, chasing while the ball is past
 * midPoint, and chasing or random movement depending on the score. Several rules can set the
 * velocity in the same frame, and the last one wins. Coroutines with cooldowns limit attacks and
 * jumps to one per 0.5 s and re-roll the probe radius every 4 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player2Script : MonoBehaviour
{
    //Ball
    public Transform football;

    //ground
    public Transform groundCheck;
    public LayerMask whatIsGround;

    //football layer
    public LayerMask footballLayer;

    //attack
    bool heading;
    public Transform shootTransform, headTransform;

    //jump for spacebar
    public Transform midPoint;

    //waypoints to play
    float xDistanceToFootball,yDistanceToFootball;
    /// <summary>
    /// Only indices 0–3 are used. A shorter array throws inside the try block in Update, and the
    /// exception is logged there.
    /// </summary>
    public Transform[] WavePointsForPlayer2;
    /// <summary>
    /// Updated each frame in Update. BallUnmoved compares the football's x against it.
    /// </summary>
    float tempValueForBall;

    //random jump
    Vector2 playerToFootball;
    Rigidbody2D rigidbodyPlayer2;

    Transform rightPost;

    /// <summary>
    /// Index of the next waypoint. It resets to 0 whenever this object's x exactly equals the
    /// Player2StartPoint x.
    /// </summary>
    int i;

    //for level 7
    public static bool  waitAfterSpawn = false;

    public static bool pause = false;

    void Start()
    {
        rigidbodyPlayer2 = gameObject.GetComponent<Rigidbody2D>();
        rightPost = GameObject.FindGameObjectWithTag("RightGoalpost").transform;
        // The lookup by tag replaces any football assigned in the inspector.
        football = GameObject.FindGameObjectWithTag("Football").transform;
    }

    void Update()
    {
        Debug.Log("pause value from player 2Script :: " + GoalMasterScript.pause);
        if (!GoalMasterScript.pause)
        {
            #region player pull down

            // If the player falls below y = -2.5, it is moved back up to y = -1 with x and z kept.
            if (transform.position.y < -2.5f)
            {
                transform.position = new Vector3(transform.position.x, -1, transform.position.z);
            }

            #endregion

            #region wayPoints

            if (transform.position.x == GameObject.FindGameObjectWithTag("Player2StartPoint").transform.position.x)
            {
                Debug.Log("Got through :: " + i);
                i = 0;
            }

            tempValueForBall = football.position.x;

            // Schedules BallUnmoved to run 5 s from now and then every 4 s, but only when no
            // invoke is pending and the watchdog is enabled.
            if (allowInvoking && !IsInvoking("BallUnmoved"))
            {
                InvokeRepeating("BallUnmoved", 5f, 4f);
            }

            try
            {
                if (i < 4)
                {
                    // Both x values are rounded to one decimal through string formatting before
                    // comparing. For example, 3.04 and 2.96 both become 3.0 and count as reaching
                    // the waypoint.
                    if (float.Parse(transform.position.x.ToString("0.0")) == float.Parse(WavePointsForPlayer2[i].position.x.ToString("0.0")))
                    {
                        // The index advances only after BallUnmoved has started walking
                        // (allowInvoking false). Reaching the waypoint then stops the player,
                        // re-enables the watchdog and cancels every pending invoke on this
                        // component.
                        if (allowInvoking == false)
                        {
                            i++;
                            Move(0);
                            allowInvoking = true;
                            CancelInvoke();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Exception caught at wavepoints " + e);
            }

            #endregion

            // grounded is not recomputed here. It holds the last value set by Jump or
            // MoveTowardsFootball.
            GameObject.FindGameObjectWithTag("Player2").GetComponent<Animator>().SetBool("Ground", grounded);
            // A new CheckMoving coroutine starts every frame. Each one compares x across 0.2 s and
            // sets the Speed parameter.
            StartCoroutine(CheckMoving());


            #region jump on the way
            xDistanceToFootball = transform.position.x - football.position.x;
            // Compares absolute y values. For example, a groundCheck at -2 and a ball at -0.3 give
            // 1.7, which is above 1.5 and triggers a jump; a ball at y = 1 gives 1 and does not.
            yDistanceToFootball = Mathf.Abs(groundCheck.position.y) - Mathf.Abs(football.position.y);

            // Together the two clauses mean the x gap is under 1 unit. If the x values are exactly
            // equal, neither clause holds and there is no jump or attack.
            if ((xDistanceToFootball < 1 && transform.position.x > football.position.x) || (xDistanceToFootball > -1 && transform.position.x < football.position.x))
            {

                if (yDistanceToFootball > 1.5f)
                {
                    
                    Jump();
                }

                Attack();
            }
            #endregion

            #region Head greater than 

            // The flag is false while RandomValueGeneratorForJump waits, so the radius changes at
            // most once every 4 s.
            if (boolForRandomCircle)
            {
                StartCoroutine(RandomValueGeneratorForJump());
            }

            // Probes 1 unit to the right and then to the left of the head, 2.1 units up, using the
            // current random radius, and jumps if the ball is inside either circle.
            if (Physics2D.OverlapCircle(new Vector2(headTransform.position.x + 1, headTransform.position.y + 2.1f), randomJumpCircle, footballLayer))
            {
                Jump();
            }
            else if (Physics2D.OverlapCircle(new Vector2(headTransform.position.x - 1, headTransform.position.y + 2.1f), randomJumpCircle, footballLayer))
            {
                Jump();
            }
            #endregion

            #region to reduce the velocity of the ball when it is at his feet
            // The box runs from (x-0.4, y-0.4) to (x+0.2, y+0.4). While the ball stays in it, the
            // ball gets velocity (-1.4, 7) and the kick sound plays, every frame.
            if (Physics2D.OverlapArea(new Vector2(transform.position.x - 0.4f, transform.position.y - 0.4f), new Vector2(transform.position.x + 0.2f, transform.position.y + 0.4f), footballLayer))
            {
                AudioManager.instance.PlaySound("Kick");
                football.gameObject.GetComponent<Rigidbody2D>().velocity = (new Vector3(-0.2f, 1f, 0) * 7);
            }
            #endregion

            #region moving with the football toward the midpoint
            // Follows the ball only when it is at or beyond midPoint on the positive x side.
            if (football.position.x >= midPoint.position.x)
            {
                if (football.position.x > transform.position.x)
                {
                    Move(1);
                }
                else if (football.position.x < transform.position.x)
                {
                    Move(-1);
                }
                else
                {
                    Move(0);
                }
            }
            #endregion

            #region moving random and towards footall

            if (football.gameObject.activeSelf)
            {
                // When leading or tied, the player chases if the squared distance is above 0.4
                // (about 0.63 units). When trailing, it moves randomly every frame.
                if (ScoreMasterScript.myScore >= ScoreMasterScript.oppScore)
                {
                    playerToFootball = football.position - transform.position;

                    if (Vector2.SqrMagnitude(playerToFootball) > 0.4f)
                    {
                        MoveTowardsFootball();
                    }

                }
                else
                {
                    MoveRandomly();
                }
            }
            #endregion

        }
    }

    /// <summary>
    /// If the ball's x still equals the sample taken in Update, the player walks toward it and the
    /// watchdog stays disabled until a waypoint is reached. Otherwise the player stops, and all
    /// pending invokes are cancelled so Update can schedule a new one.
    /// </summary>
    void BallUnmoved()
    {
        
        if (tempValueForBall == football.position.x)
        {
            allowInvoking = false;
            if (football.position.x < transform.position.x)
            {
                Move(-1);
            }
            else
            {
                Move(1);
            }

        }
        else
        {
            Move(0);
            allowInvoking = true;
            CancelInvoke();
        }

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.name.Contains("LeftGoalPost") || other.name.Contains("RightGoalPost"))
        {
            // An impulse of 10 downward whenever the player enters a trigger whose name contains
            // either goal-post name.
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector3(0, -10f, 0), ForceMode2D.Impulse);
        }
    }

    #region player movement
    /// <summary>
    /// The sign sets the direction and the magnitude scales maxSpeed, so 0.3 with maxSpeed 2 gives
    /// an x velocity of 0.6. Zero stops horizontal motion. Vertical velocity is kept either way.
    /// </summary>
    void Move(float leftMove)
    {
        //left movement
        if (leftMove != 0)
        {
            GameObject.FindGameObjectWithTag("Player2").GetComponent<Animator>().SetFloat("Speed", Mathf.Abs(1));
            GameObject.FindGameObjectWithTag("Player2").GetComponent<Rigidbody2D>().velocity = new Vector2(leftMove * maxSpeed, GameObject.FindGameObjectWithTag("Player2").GetComponent<Rigidbody2D>().velocity.y);
        }
        else
        {
            GameObject.FindGameObjectWithTag("Player2").GetComponent<Animator>().SetFloat("Speed", Mathf.Abs(0));
            GameObject.FindGameObjectWithTag("Player2").GetComponent<Rigidbody2D>().velocity = new Vector2(0, GameObject.FindGameObjectWithTag("Player2").GetComponent<Rigidbody2D>().velocity.y);
        }

    }

    #region random movement method

    void MoveRandomly()
    {
        // A new random value each call, so a trailing player can change direction and speed every
        // frame.
        Move(UnityEngine.Random.Range(-1f, 1f));
    }

    #endregion
    #endregion

    #region player attack

    bool allowAttack = true;

    //player 2 attack
    public void Attack()
    {
        // The header is checked first, with radius 0.9 at the head; the shot uses radius 1.1 at
        // shootTransform. They send the ball at (-10, 2) and (-10, 4), always toward negative x.
        if (Physics2D.OverlapCircle(headTransform.position, 0.9f, footballLayer) && allowAttack)
        {
            AudioManager.instance.PlaySound("Kick");
            GameObject.FindGameObjectWithTag("Player2").GetComponent<Animator>().Play("Heading");
            HitAnimator(0);
            football.gameObject.GetComponent<Rigidbody2D>().velocity = (new Vector3(-1, 0.2f, 0) * 10);
            // Both attacks share this flag, so after either one there is a 0.5 s gap before the
            // next.
            allowAttack = false;
            StartCoroutine(AllowAttack());
            Debug.Log("heading is carried out");
        }
        else if (Physics2D.OverlapCircle(shootTransform.position, 1.1f, footballLayer) && allowAttack)
        {
            AudioManager.instance.PlaySound("Kick");
            GameObject.FindGameObjectWithTag("Player2").GetComponent<Animator>().Play("Shoot");
            HitAnimator(1f);
            football.gameObject.GetComponent<Rigidbody2D>().velocity = (new Vector3(-1, 0.4f, 0) * 10);
            allowAttack = false;
            StartCoroutine(AllowAttack());
        }
    }

    IEnumerator AllowAttack()
    {
        yield return new WaitForSeconds(0.5f);
        allowAttack = true;
    }

    //hit
    void HitAnimator(float place)
    {
        // 0 selects the head hit animation and any other value selects the leg.
        if (place == 0)
        {
            Animator anim = GameObject.FindGameObjectWithTag("HitAnimHead2").GetComponent<Animator>();
            anim.enabled = true;
            anim.Play("Football");
        }
        else
        {
            Animator anim = GameObject.FindGameObjectWithTag("HitAnimLeg2").GetComponent<Animator>();
            anim.enabled = true;
            anim.Play("Football");
        }
    }
    #endregion

    #region movement 

    //player Jump
    public void Jump()
    {
        // Ground contact is measured again here, so the jump does not rely on the value from an
        // earlier frame.
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);

        if (grounded && allowJump)
        {
            // A single AddForce in the default Force mode. The jump height depends on jumpForce
            // and the body's mass.
            GameObject.FindGameObjectWithTag("Player2").GetComponent<Rigidbody2D>().AddForce(new Vector2(0, jumpForce));
            allowJump = false;
            StartCoroutine(AllowJump());
        }
    }

    IEnumerator AllowJump()
    {
        yield return new WaitForSeconds(0.5f);
        allowJump = true;
    }

    void MoveTowardsFootball()
    {
        // Does nothing while airborne. On the ground it always sets full maxSpeed toward the ball.
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);
        if (football.position.x <= transform.position.x && grounded)
        {
            // Also sets vertical velocity to 0, unlike Move, which keeps it.
            rigidbodyPlayer2.velocity = new Vector2(-maxSpeed, 0);
        }
        else if (football.position.x > transform.position.x && grounded)
        {
            rigidbodyPlayer2.velocity = new Vector2(maxSpeed, 0);
        }
    }

    [Tooltip("Max Speed Of the Player -> It Depends on the difficulty level")]
    public float maxSpeed = 2f;

    //ground 
    private bool grounded = true;
    private float groundRadius = 0.2f;

    //jump
    [Tooltip("Jump Force multipliers -> It depends on the difficulty level")]
    public float jumpForce = 400f;

    //allow invoking
    bool allowInvoking = true;

    //for randomjump
    float randomJumpCircle = 1f;
    bool boolForRandomCircle = true;

    bool allowJump = true;

    //IEnumerator for checking the player movement  
    IEnumerator CheckMoving()
    {
        float startPos = transform.position.x;
        yield return new WaitForSeconds(0.2f);
        float finalPos = transform.position.x;
        // Speed is 1 only if x changed during the 0.2 s and the stored grounded flag is true.
        if (startPos != finalPos && grounded)
        {
            GameObject.FindGameObjectWithTag("Player2").GetComponent<Animator>().SetFloat("Speed", 1);
        }
        else
        {
            GameObject.FindGameObjectWithTag("Player2").GetComponent<Animator>().SetFloat("Speed", 0);
        }
    }


    //random int
    IEnumerator RandomValueGeneratorForJump()
    {
        // Cleared at once so that only one of these coroutines runs in each 4 s window.
        boolForRandomCircle = false;
        Debug.Log("Player 2 script..... check for difficulty level :: " + DataHelperScript.instance.difficultyLevel);
        // Difficulty 0 gives a probe radius between 0.5 and 1.8, and any other value gives one
        // between 1 and 2.
        if (DataHelperScript.instance.difficultyLevel == 0)
        {
            randomJumpCircle = UnityEngine.Random.Range(0.5f, 1.8f);
        }
        else
        {
            randomJumpCircle = UnityEngine.Random.Range(1f, 2f);
        }
        yield return new WaitForSeconds(4f);
        boolForRandomCircle = true;
    }
    #endregion
}
