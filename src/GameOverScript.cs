/*
 * Shows the match result. Start tries an interstitial, adds 10 coins per goal the player scored to
 * DataHelperScript.COINS and saves them. It also sets the score sprites for the chosen character
 * and writes the score and result text. Quit returns to the main menu, and Restart replays
 * ScoreMasterScript.levelName with both scores reset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GameOverScript : MonoBehaviour {

    int myScore;
    int oppScore;
    public Text gameOverScoreText;
    public Text gameOverResultText;
    public Text gameOverCoins;

    public Sprite messi;
    public Sprite ronaldo;

    public Text totalCoins;

    Image[] images;
    bool getInside = true;

    

     void Start () {
        
        AdsScript.Instance.ShowInterstitial();
        myScore = ScoreMasterScript.myScore;
        oppScore = ScoreMasterScript.oppScore;
        // Example: a 3 - 1 match adds 30 coins; conceded goals cost nothing.
        DataHelperScript.COINS = DataHelperScript.COINS + (myScore * 10);
        PlayerPrefs.SetInt("Coins",DataHelperScript.COINS);
        totalCoins.text = DataHelperScript.COINS + string.Empty;

        

        if (ScoreMasterScript.player1.Equals("messi"))
        {
            images = GameObject.FindGameObjectWithTag("ScoreSpriteHolder").GetComponentsInChildren<Image>();
            // The first image found under the holder shows the player's character and the second
            // the opponent's.
            images[0].sprite = messi;
            images[1].sprite = ronaldo;
        }
        else
        {
            images = GameObject.FindGameObjectWithTag("ScoreSpriteHolder").GetComponentsInChildren<Image>();
            images[0].sprite = ronaldo;
            images[1].sprite = messi;
        }

        gameOverCoins.text = string.Empty + (myScore * 10);

        gameOverScoreText.text = myScore + " - " + oppScore;
        // A draw shows DEFEAT, since only a higher score wins.
        if(myScore>oppScore)
        {
            gameOverResultText.text = "WIN";
        }

        else
        {
            gameOverResultText.text = "DEFEAT";
        }

	}

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            AudioManager.instance.PlaySound("Button");
            Quit();
        }
    }

    public void Quit()
    {
        AudioManager.instance.PlaySound("Button");
        AdsScript.Instance.ShowInterstitial();
        SceneManager.LoadScene("MainMenuScene");
    }

    public void Restart()
    {
        AudioManager.instance.PlaySound("Button");
        ScoreMasterScript.myScore = 0;
        ScoreMasterScript.oppScore = 0;
        // Menu music is stopped here because the match scene starts its own background track.
        AudioManager.instance.StopSound("Menu");
        SceneManager.LoadScene(ScoreMasterScript.levelName);
    }
}
