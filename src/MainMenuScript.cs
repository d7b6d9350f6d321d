/*
 * Handles the main menu buttons: achievements (with a sign-in retry panel), difficulty choice and
 * loading the ChoosePlayer scene, the rate link, the exit panel, the volume slider and the shop
 * toggle. Update refreshes the coin label every frame from DataHelperScript.COINS and maps Escape
 * to Back, which toggles the exit panel.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{
    //google variables
    public GameObject TryAgainPanel;

    //pause Panel variables
    public GameObject exitPanel;

    //shop variables
    public GameObject ShopPanel,messi,ronaldo;

    //coins
    public Text coins;

    //music panel
    public GameObject music;

    void Start()
    {
        AudioManager.instance.StopSound("Menu");
        AudioManager.instance.PlaySound("Menu");
    }

    #region NAVI
    //to display achievements
    public void Achievement()
    {
        AudioManager.instance.PlaySound("Button");
        // If the local user is not signed in, the try-again panel opens instead. Closing that
        // panel with CloseTryagainPanel retries the connection.
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            TryAgainPanel.SetActive(true);
        }
    }

    //method to login to google play
    public void CloseTryagainPanel()
    {
        AudioManager.instance.PlaySound("Button");
        TryAgainPanel.SetActive(false);
        DataHelperScript.instance.ConnectToGoogleServices();
    }

    //difficulty level
    public void ChoosePlayerScene(int difficulty)
    {
        AdsScript.Instance.ShowInterstitial();
        AudioManager.instance.PlaySound("Button");
        // Player2Script reads this value: difficulty 0 gives a jump-probe radius of 0.5–1.8, and
        // any other value gives 1–2.
        DataHelperScript.instance.difficultyLevel = difficulty;
        SceneManager.LoadScene("ChoosePlayer");
    }

    //rateus
    public void RateUs()
    {
        AudioManager.instance.PlaySound("Button");
        Application.OpenURL("http://play.google.com/store/apps/details?id=com.game.footmaniac");
    }

    //backbutton
    public void Back()
    {
        AudioManager.instance.PlaySound("Button");
        exitPanel.SetActive(!exitPanel.activeSelf);
    }

    //Quit Button
    public void Quit()
    {
        AudioManager.instance.PlaySound("Button");
        Application.Quit();
    }
    #endregion


    void Update()
    {
        // Rewritten every frame, so coins granted by IAPManager show up without any extra call.
        coins.text = string.Empty+DataHelperScript.COINS;

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AudioManager.instance.PlaySound("Button");
            Back();
        }
    }

    #region music panel
    //if music button is pressed
    public void MusicPanel()
    {
        AudioManager.instance.PlaySound("Button");
        music.SetActive(!music.activeSelf);
        if (music.activeSelf)
        {
            // Each time the panel opens, the slider is loaded from PlayerPrefs "Volume", with 0.5
            // as the default.
            music.GetComponentInChildren<Slider>().value = PlayerPrefs.GetFloat("Volume", 0.5f);
            
        }
    }

    public void onVolumeChanged()
    {
        // Passes the slider's current value to AudioManager on each change.
        AudioManager.instance.ChangeSound(music.GetComponentInChildren<Slider>().value);
    }
    #endregion

    #region shop
    public void OpenShopPanel()
    {
        AudioManager.instance.PlaySound("Button");
        // Each object flips its own active state, so the shop and the other two swap visibility
        // only while their starting states are opposite.
        ShopPanel.SetActive(!ShopPanel.activeSelf);
        messi.SetActive(!messi.activeSelf);
        ronaldo.SetActive(!ronaldo.activeSelf);
    }
    #endregion
}
