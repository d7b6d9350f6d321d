/*
 * Each character button stores the player and opponent names in ScoreMasterScript, tries to show
 * an interstitial and opens level selection. Back and Escape return to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChoosePlayerScript : MonoBehaviour {

	void Start () {
		
	}
	
    public void Messi()
    {
        ScoreMasterScript.player1 = "messi";
        // The opponent is always the other character.
        ScoreMasterScript.player2 = "ronaldo";
        AdsScript.Instance.ShowInterstitial();
        SceneManager.LoadScene("ChooseLevel");
    }

    public void Ronaldo()
    {
        ScoreMasterScript.player1 = "ronaldo";
        ScoreMasterScript.player2 = "messi";
        AdsScript.Instance.ShowInterstitial();
        SceneManager.LoadScene("ChooseLevel");
    }

    public void Back()
    {
        AudioManager.instance.PlaySound("Button");
        SceneManager.LoadScene("MainMenuScene");
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Back();
        }
    }
}
