/*
 * Persistent holder of the coin count and ads flag. Start loads both from PlayerPrefs, then
 * activates Play Games and starts sign-in.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class DataHelperScript : MonoBehaviour {

    /// <summary>
    /// 1 means ads are shown; AdsScript and the menus check this value.
    /// </summary>
    public static int Ads=1;
    public bool isConnectedToGoogleService;
    public static int COINS;

    public static DataHelperScript instance;

    public int difficultyLevel;

    

    void Start () {

        Screen.orientation = ScreenOrientation.LandscapeLeft;

        if (instance==null)
        {
            instance = this;
        }
        DontDestroyOnLoad(this);

       
        COINS = PlayerPrefs.GetInt("Coins", 0);
        Ads= PlayerPrefs.GetInt("Ads", 1);


        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        ConnectToGoogleServices();

    }

   /// <summary>
   /// Returns the flag as it stands when the call returns. The sign-in callback sets it when
   /// authentication finishes, so this call can return false even if sign-in then succeeds.
   /// </summary>
   public bool  ConnectToGoogleServices()
    {
        if (!isConnectedToGoogleService)
        {
            
            Social.localUser.Authenticate((bool success) => {
                // handle success or failure
                Debug.Log("user is authenticated   :: "+success);
                isConnectedToGoogleService = success;
            });
        }
        return isConnectedToGoogleService;
    }
}
