/*
 * Scores for the local player when the ball enters this trigger: it raises myScore and freezes
 * both players. After 2.5 s it resets positions, starts a countdown and hides the ball at the
 * opponent's release point. After 3 s more it shows the ball and re-enables both players. Update
 * runs the countdown text, then sets timeScale to 1.45 and clears the global pause.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RightGoalScript : MonoBehaviour {

	Transform football;
	public Text countDownText;
	/// <summary>
	/// allowGoal blocks further scoring for 4 s after a goal.
	/// </summary>
	bool allowGoal = true, boolCountdown=false;
	float countDown = 3.3f;
        float previosCountdown = 3.3f;

	private void OnTriggerEnter2D(Collider2D other) {
		if (other.name.Contains("Football") && allowGoal) {
			countDownText.text = "GOAL !!!";
			ScoreMasterScript.myScore++;
			countDownText.GetComponent<Animator> ().Play ("CountdownTextAnim");
			// Goals on Level5 play no goal sound.
			if(!ScoreMasterScript.levelName.Equals("Level5")){
				AudioManager.instance.PlaySound ("MyGoal");
			}
			GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerScript>().enabled=false;
            GameObject.FindGameObjectWithTag("Player2").GetComponent<Player2Script>().enabled = false;
            GameObject.FindGameObjectWithTag ("Player2").GetComponent<Animator>().Play ("Loose");
			GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat ("Speed", 0);
			allowGoal = false;
			StartCoroutine (AllowGoal ());
			// Sets the ball moving slightly left and downward.
			other.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-0.1f, -1);
			StartCoroutine (ResetRightGoal ());
		}
	}

	IEnumerator ResetRightGoal(){
		// Timer is called once here and once more after play resumes.
		GoalMasterScript.instance.Timer ();
		football = GameObject.FindGameObjectWithTag ("Football").transform;
		yield return new WaitForSeconds (2.5f);
        GameObject.FindGameObjectWithTag ("Player2").GetComponent<Animator>().Play ("PlayerIdle");
		GoalMasterScript.instance.ResetPlayerPosition ();
		CountdownMethod ();
		// The ball is hidden while it is moved and shown again 3 s later.
		football.gameObject.SetActive (false);
		football.position = GameObject.FindGameObjectWithTag ("Player2BallRelease").transform.position;
		yield return new WaitForSeconds(3);
		football.gameObject.SetActive (true);
		GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerScript>().enabled=true;
        GameObject.FindGameObjectWithTag("Player2").GetComponent<Player2Script>().enabled = true;
        GoalMasterScript.instance.Timer();
    }

	IEnumerator AllowGoal(){
		yield return new WaitForSeconds(4);
		allowGoal = true;
	}


	void CountdownMethod(){
		boolCountdown = true;
		countDownText.text = "3";
		countDownText.GetComponent<Animator> ().Play ("CountdownTextAnim");
	}

	void Update(){
		if (boolCountdown) {
			countDown -= Time.deltaTime;
			// With a start of 3.3, which rounds to 3, the text turns to 2 once countDown rounds
			// down to 2 near 2.5, then to 1, and never shows 0 because the rounded value must
			// exceed 0. Below 0.5 it shows GO and resets both values to 3.3 for the next goal.
			if(countDown < 0.5f){
				countDownText.text = "GO !!!";
				countDownText.GetComponent<Animator> ().Play ("CountdownTextAnim");
				boolCountdown = false;
                previosCountdown = 3.3f;
                countDown = 3.3f;
				Time.timeScale = 1.45f;
				GoalMasterScript.pause = false;
			}else if(Mathf.RoundToInt(previosCountdown) > Mathf.RoundToInt(countDown) && Mathf.RoundToInt(countDown) > 0){
                            Debug.Log("the countdown is :: " + countDown + "   " + previosCountdown);
                            Debug.Log("inside pause condition :: " + Mathf.RoundToInt(countDown));
                            countDownText.text = Mathf.RoundToInt(countDown) + "";
                            previosCountdown = countDown;
                            countDownText.GetComponent<Animator>().Play ("CountdownTextAnim");
                        }
		}
	}  
}
