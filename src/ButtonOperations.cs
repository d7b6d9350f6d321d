/*
 * Handles the in-match buttons. Movement, shooting and jump buttons write static fields on
 * PlayerControllerScript, and the other buttons pause, restart, exit or change volume. Pausing
 * sets GoalMasterScript.pause at once, but resuming starts a countdown, and Update clears
 * GoalMasterScript.pause only when that countdown ends. The local pause flag tracks whether the
 * pause panel is open, apart from the shared static flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonOperations : MonoBehaviour {

    public Transform pausePanel;
    public Slider musicSlider;
    public Text countDownText;

    bool boolCountdown = false;

    float countDown = 3.3f;
    float previosCountdown = 3.3f;

    bool pause = false;
	void Start()
    {
        if (DataHelperScript.Ads == 1)
        {
            // Hides the standard banner and shows the smaller one during the match.
            AdsScript.Instance.RemoveBanner1();
        }
        musicSlider.value = PlayerPrefs.GetFloat("Volume", 0.5f);
    }

    public void Move( float leftMove)
    {
        PlayerControllerScript.leftMove = leftMove;

    }

    public void Shooting( bool shooting)
    {
        PlayerControllerScript.shooting = shooting;
    }

    public void Jump(bool jumpBool)
    {
        PlayerControllerScript.jump = jumpBool;
    }

    public void Pause()
    {
        AudioManager.instance.PlaySound("Button");
        // Presses are ignored while the resume countdown runs, so it cannot be restarted or cut
        // short.
        if (!boolCountdown)
        {
            pause = !pause;

            pausePanel.gameObject.SetActive(pause);
            if (pause)
            {
                AdsScript.Instance.ShowInterstitial();
            }
            
            // GoalMasterScript.pause being false means the game is running, so this press pauses
            // it; otherwise the game was paused and this press begins resuming.
            if (!GoalMasterScript.pause)
            {
                GoalMasterScript.pause = true;
                boolCountdown = false;

                previosCountdown = 3.3f;
                countDown = 3.3f;

                musicSlider.value = PlayerPrefs.GetFloat("Volume", 0.5f);
            }
            else
            {
                boolCountdown = true;

                countDownText.text = "3";
                countDownText.GetComponent<Animator>().Play("CountdownTextAnim");

            }
            
        }
        
        
        
        
    }

    public void ChoosePlayerScene()
    {
        AudioManager.instance.PlaySound("Button");
        SceneManager.LoadScene("ChoosePlayer");
        GoalMasterScript.pause = false;
        AdsScript.Instance.RemoveBanner2();
    }
    public void Restart()
    {
        AudioManager.instance.PlaySound("Button");
        ScoreMasterScript.myScore = 0;
        ScoreMasterScript.oppScore = 0;
        SceneManager.LoadScene(ScoreMasterScript.levelName);
        GoalMasterScript.pause = false;
        // Removes only this component, not its GameObject.
        Destroy(this);
    }

    public void onVolumeChanged()
    {

        AudioManager.instance.ChangeSound(musicSlider.value);
    }

    public void Exit()
    {
        AdsScript.Instance.ShowInterstitial();
        AudioManager.instance.PlaySound("Button");
        AudioManager.instance.StopSound("Background");
        AudioManager.instance.StopSound("Space");
        AudioManager.instance.PlaySound("Menu");
        SceneManager.LoadScene("ChoosePlayer");
        GoalMasterScript.pause = false;
        AdsScript.Instance.RemoveBanner2();
    }

    void Update()
    {
        // Escape acts like the pause button.
        if( Input.GetKeyDown( KeyCode.Escape) )
        {
            AudioManager.instance.PlaySound("Button");
            Pause();
        }

        if (boolCountdown)
        {
            countDown -= Time.deltaTime;
            // The countdown starts at 3.3, which rounds to 3. Each new number must round lower
            // than the last one shown and above 0, so "2" appears once it drops below 2.5 and "1"
            // below 1.5. Below 0.5 it shows "GO!!!", unpauses the game and resets the values for
            // the next pause.
            if (countDown < 0.5f)
            {
                countDownText.text = "GO!!!";
                countDownText.GetComponent<Animator>().Play("CountdownTextAnim");
                GoalMasterScript.pause = false;
                boolCountdown = false;
                previosCountdown = 3.3f;
                countDown = 3.3f;
            }
            else if (Mathf.RoundToInt(previosCountdown) > Mathf.RoundToInt(countDown) && Mathf.RoundToInt(countDown) > 0)
            {
                Debug.Log("the countdown is :: " + countDown +"   "+previosCountdown);
                Debug.Log("inside pause condition :: "+ Mathf.RoundToInt(countDown));
                countDownText.text = "" + Mathf.RoundToInt(countDown);
                previosCountdown = countDown;
                countDownText.GetComponent<Animator>().Play("CountdownTextAnim");

            }
        }
    }

}
