/*
 * Goal trigger for the left goal. When an object whose name contains "Football" enters, it adds a
 * point to ScoreMasterScript.oppScore, freezes both players and starts a reset sequence. The reset
 * calls GoalMasterScript.instance.Timer at its start and end, repositions the players and the
 * ball, and shows a 3-2-1-GO countdown that Update drives through boolCountdown. allowGoal blocks
 * another goal for 4 seconds, so a ball still inside the trigger is not counted twice. When the
 * countdown finishes, it sets Time.timeScale to 1.45 and clears GoalMasterScript.pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine.UI;

public class LeftGoalScript : MonoBehaviour
{
    Transform football;

    //COUNTDOWN
    public Text countDownText;
    bool boolCountdown;
    /// <summary>
    /// Seconds left in the countdown. Starting at 3.3 keeps "3" on screen for about 0.8 s before
    /// RoundToInt drops to 2.
    /// </summary>
    float countDown = 3.3f;
    /// <summary>
    /// The last value that changed the displayed digit. Update compares the rounded values of the
    /// two fields to detect each whole-number step.
    /// </summary>
    float previosCountdown = 3.3f;

    bool allowGoal = true;

    #region OnTriggerEnter
    void OnTriggerEnter2D(Collider2D other)
    {
        // A substring match on the name, so any collider whose name contains "Football" scores
        // while allowGoal is true.
        if (other.name.Contains("Football") && allowGoal == true)
        {
            countDownText.text = "GOAL !!!";
            countDownText.GetComponent<Animator>().Play("CountdownTextAnim");
            ScoreMasterScript.oppScore++;
            Debug.Log("Script disabled");
            if (!ScoreMasterScript.levelName.Equals("Level5"))
            {
                AudioManager.instance.PlaySound("OppGoal");
            }
            //Disabling the status when player 2 scored
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerScript>().enabled = false;
            GameObject.FindGameObjectWithTag("Player2").GetComponent<Player2Script>().enabled = false;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().Play("Loose");
            GameObject.FindGameObjectWithTag("Player2").GetComponent<Animator>().SetFloat("Speed", 0);


            // Cleared before the reset starts and set back by AllowGoal after 4 s.
            allowGoal = false;
            StartCoroutine(AllowGoal());
            // Replaces the ball's velocity with a small push (0.1, -1).
            other.GetComponent<Rigidbody2D>().velocity = new Vector2(0.1f, -1f);
            StartCoroutine(ResetLeftGoal());
        }

    }
    #endregion

    #region ResetLeftGoalCoRoutine
    IEnumerator ResetLeftGoal()
    {
        //Stopping timer
        GoalMasterScript.instance.Timer();

        football = GameObject.FindGameObjectWithTag("Football").transform;

        //player's idle pose starts
        yield return new WaitForSeconds(2.5f);
        // Runs 2.5 s after the goal, which gives the "GOAL !!!" text and the Loose animation time
        // to play.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().Play("PlayerIdle");

        //player and ball position
        GoalMasterScript.instance.ResetPlayerPosition();

        
        // Starts the countdown that Update runs while this coroutine waits below.
        CountdownMethod();
        football.gameObject.SetActive(false);
        football.position = GameObject.FindGameObjectWithTag("Player1BallRelease").transform.position;
        football.gameObject.SetActive(true);

        // The player scripts come back on after 3 s. Update's countdown reaches GO once about 2.8
        // s of scaled game time has passed.
        yield return new WaitForSeconds(3f);

        

        //Enabling the game controller script again
        Debug.Log("Script enabled");
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerScript>().enabled = true;
        GameObject.FindGameObjectWithTag("Player2").GetComponent<Player2Script>().enabled = true;

        //starting timer
        GoalMasterScript.instance.Timer();
    }
    #endregion

    #region Timer
    //method for allowing the goals after 4 seconds
    IEnumerator AllowGoal()
    {
        // 4 s is less than the 5.5 s of waits in ResetLeftGoal, so goals are allowed again before
        // that coroutine finishes.
        yield return new WaitForSeconds(4f);
        allowGoal = true;
    }
    #endregion

    #region Countdown
    void CountdownMethod()
    {
        boolCountdown = true;
        countDownText.text = "3";
        countDownText.GetComponent<Animator>().Play("CountdownTextAnim");
    }
    #endregion

    #region Update
    private void Update()
    {
        
        // Worked trace: countDown falls from 3.3. At 2.49 it rounds to 2, which is below
        // round(3.3)=3, so "2" shows and previosCountdown becomes 2.49. At 1.49 the display
        // changes to "1". Below 0.5 the text reads GO and both values reset to 3.3.
        if (boolCountdown == true)
        {
            countDown -= Time.deltaTime;
            if (countDown < 0.5f)
            {
                countDownText.text = "GO !!!";
                countDownText.GetComponent<Animator>().Play("CountdownTextAnim");
                boolCountdown = false;
                previosCountdown = 3.3f;
                countDown = 3.3f;
                // Sets the game speed on every countdown end.
                Time.timeScale = 1.45f;
                GoalMasterScript.pause = false;

            }
            else if (Mathf.RoundToInt(previosCountdown) > Mathf.RoundToInt(countDown))
            {
                // Stops a 0 from being drawn in the short gap before the GO branch takes over.
                if (Mathf.RoundToInt(countDown) > 0)
                {
                    Debug.Log("the countdown is :: "+countDown+"   "+previosCountdown);
                    Debug.Log("inside pause condition :: " + Mathf.RoundToInt(countDown));
                    countDownText.text = "" + Mathf.RoundToInt(countDown) + "";
                    previosCountdown = countDown;
                    countDownText.GetComponent<Animator>().Play("CountdownTextAnim");
                }
            }
        }
    }
    #endregion
}
