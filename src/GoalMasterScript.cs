/*
 * Runs a match. Start disables both players' control scripts, sets the score sprites and starts
 * the level's music. Update then plays a countdown, enables the players and runs a 90 second
 * clock. The static pause flag is shared with ButtonOperations and BallScript and stops the clock
 * while set. Scores are read from ScoreMasterScript every frame, so the board follows whatever
 * writes them there. Once the clock has run out and the scores differ, a whistle plays once and
 * the GameOver coroutine loads the results scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GoalMasterScript : MonoBehaviour {

    public Text scoreText;
    public Text timerText;

    public Sprite messi;
    public Sprite ronaldo;

    Transform player1;
    Transform player2;

    public Text countDownText;

    int myScore;
    int oppScore;

    public static GoalMasterScript instance;

    bool timerBool;
    Image[] images;
   
    float countDown = 3.3f;
    float previosCountdown = 3.3f;

    public static bool pause = false;

    /// <summary>
    /// Starts true so the countdown runs as soon as the scene opens.
    /// </summary>
    bool boolCountdown = true;

    float timer = 90;
    bool forWhistle = true;

    void Start () {

        player1 = GameObject.FindGameObjectWithTag("Player").transform;
        player2 = GameObject.FindGameObjectWithTag("Player2").transform;

        myScore = ScoreMasterScript.myScore;
        oppScore = ScoreMasterScript.oppScore;

        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerScript>().enabled = false;
        // Controls stay off until the countdown reaches GO.
        GameObject.FindGameObjectWithTag("Player2").GetComponent<Player2Script>().enabled = false;

        if (ScoreMasterScript.player1.Equals("messi"))
        {
            
            images = GameObject.FindGameObjectWithTag("ScoreSpriteHolder").GetComponentsInChildren<Image>();
            images[0].sprite = messi;
            images[1].sprite = ronaldo;
        }
        else
        {
            images = GameObject.FindGameObjectWithTag("ScoreSpriteHolder").GetComponentsInChildren<Image>();
            images[0].sprite = ronaldo;
            images[1].sprite = messi;
        }

        if (instance == null)
        {
            instance = this;
        }

        // Level5 gets the "Space" track instead of "Background".
        if(!ScoreMasterScript.levelName.Equals("Level5"))
        {
            AudioManager.instance.PlaySound("Background");
        }
        else
        {
            AudioManager.instance.PlaySound("Space");
        }
		

	}
	
	void Update () {
        
        myScore = ScoreMasterScript.myScore;
        oppScore = ScoreMasterScript.oppScore;
        scoreText.text = myScore+" : "+oppScore;

        if (boolCountdown)
        {
            countDown -= Time.deltaTime;
            // Same timing as the resume countdown: starting at 3.3, it shows "2" below 2.5, "1"
            // below 1.5 and "GO !!!" below 0.5, about 2.8 seconds after the scene starts.
            if (countDown < 0.5f)
            {
                countDownText.text = "GO !!!";
                countDownText.GetComponent<Animator>().Play("CountdownTextAnim");
                boolCountdown = false;
                previosCountdown = 3.3f;
                countDown = 3.3f;

                GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerScript>().enabled = true;
                GameObject.FindGameObjectWithTag("Player2").GetComponent<Player2Script>().enabled = true;

                timerBool = true;

            }
            else if (Mathf.RoundToInt(previosCountdown) > Mathf.RoundToInt(countDown) && Mathf.RoundToInt(countDown) > 0)
            {
                countDownText.text = "" + Mathf.RoundToInt(countDown);
                previosCountdown = countDown;
                countDownText.GetComponent<Animator>().Play("CountdownTextAnim");

            }
        }

        if (timerBool)
        {
            if (timer > 0 && !pause)
            {
                timer -= Time.deltaTime;

                // Shown rounded to whole seconds.
                timerText.text = string.Empty + Mathf.Round(timer);
            }
            else if (timer <= 0 && !pause)
            {
                // With a draw at full time the clock holds at 0 and play goes on until one side
                // scores.
                if(myScore==oppScore)
                {
                    timerText.text = "0";
                }
                else if(myScore!=oppScore && forWhistle)
                {
                    AudioManager.instance.PlaySound("Whistle");
                    forWhistle = false;
                    StartCoroutine(GameOver());
                }
                
            }


        }


        
    }

    IEnumerator GameOver()
    {
        // The 3 second wait lets the whistle play before the music stops and the scene changes.
        yield return new WaitForSeconds(3);
        AudioManager.instance.StopSound("Background");
        AudioManager.instance.StopSound("Space");
        AudioManager.instance.PlaySound("Menu");
        AdsScript.Instance.RemoveBanner2();
        SceneManager.LoadScene("GameOverScene");
    }

    public void ResetPlayerPosition()
    {
        player1.position = GameObject.FindGameObjectWithTag("Player1StartPoint").transform.position;
        player2.position = GameObject.FindGameObjectWithTag("Player2StartPoint").transform.position;
    }

    public void Quit()
    {
        Destroy(this);
        Application.Quit();
    }

    /// <summary>
    /// Flips whether the clock runs.
    /// </summary>
    public void Timer()
    {
        timerBool = !timerBool;
    }

    

}
