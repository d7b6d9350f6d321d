/*
 * Drives the level selection screen for seven levels. Each level's lock state is stored in
 * PlayerPrefs under "Lock" plus its index, where 1 means locked and 0 unlocked. Start reads those
 * flags and hides the lock object tagged for each unlocked level. Level loads an unlocked level
 * and records its scene name in ScoreMasterScript.levelName. For a locked level it fills and
 * toggles the unlock panel and remembers the level. UnlockLevel then buys that level with
 * DataHelperScript.COINS, saves the result and reports the matching Play Games achievement, or
 * opens the shop when coins fall short.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class ChooseLevelScript : MonoBehaviour {

    public GameObject unlockPanel;
    public Text sceneNameText;
    public Text scenePriceText;
    public GameObject shopPanel;
    public Text totalCoins;

    public GameObject congoPanel;

    /// <summary>
    /// Indexed by level number 0 to 6; each entry mirrors that level's saved lock flag.
    /// </summary>
    int[] levelArray = new int[7];

    GameObject locks;

    /// <summary>
    /// Set by Level when the unlock panel opens and read by UnlockLevel, so a purchase applies to
    /// the last locked level chosen.
    /// </summary>
    int currentOperatedLevel=0;

	void Start () {
		
		for(int i=0;i<levelArray.Length;i++)
        {
           
            // A missing key counts as locked, because the default is 1.
            levelArray[i] = PlayerPrefs.GetInt("Lock" + i, 1);
            Debug.Log("levelArray["+i+"] = "+levelArray[i]);
            if (levelArray[i]==0)
            {
                locks= GameObject.FindGameObjectWithTag("Lock" + i);
                Debug.Log( "the lock is " + locks.activeSelf);
                locks.SetActive(false);
            }
        }

        totalCoins.text = string.Empty + DataHelperScript.COINS;

    }

    public void Level(int levelName)
    {
        AudioManager.instance.PlaySound("Button");
        switch (levelName)
        {
            // Level 0 loads without checking its lock flag.
            case 0:
                ScoreMasterScript.levelName = "Level0";
                SceneManager.LoadScene("Level0");
                break;
            case 1:
                // The price text is the only place the price is kept; UnlockLevel parses it back,
                // so it must stay a plain integer.
                if (levelArray[1] == 1)
                {
                    UseUnlockPanel();
                    sceneNameText.text = "Lush Green Field";
                    scenePriceText.text = "300";
                    currentOperatedLevel = 1;
                }
                else
                {
                    ScoreMasterScript.levelName = "Level1";
                    SceneManager.LoadScene("Level1");
                }
                break;
            case 2:
                if (levelArray[2] == 1)
                {
                    UseUnlockPanel();
                    sceneNameText.text = "Big Post Field";
                    scenePriceText.text = "700";
                    currentOperatedLevel = 2;
                }
                else
                {
                    ScoreMasterScript.levelName = "Level2";
                    SceneManager.LoadScene("Level2");
                }
                break;
            case 3:
                if (levelArray[3] == 1)
                {
                    UseUnlockPanel();
                    sceneNameText.text = "To N Fro Field";
                    scenePriceText.text = "1500";
                    currentOperatedLevel = 3;
                }
                else
                {
                    ScoreMasterScript.levelName = "Level3";
                    SceneManager.LoadScene("Level3");
                }
                break;
            case 4:
                if (levelArray[4] == 1)
                {
                    UseUnlockPanel();
                    sceneNameText.text = "Snowy Field";
                    scenePriceText.text = "3000";
                    currentOperatedLevel = 4;
                }
                else
                {
                    ScoreMasterScript.levelName = "Level4";
                    SceneManager.LoadScene("Level4");
                }
                break;
            case 5:
                if (levelArray[5] == 1)
                {
                    UseUnlockPanel();
                    sceneNameText.text = "Zero Gravity Field";
                    scenePriceText.text = "5000";
                    currentOperatedLevel = 5;
                }
                else
                {
                    ScoreMasterScript.levelName = "Level5";
                    SceneManager.LoadScene("Level5");
                }
                break;
            case 6:
                if (levelArray[6] == 1)
                {
                    UseUnlockPanel();
                    sceneNameText.text = "Trampoline Field";
                    scenePriceText.text = "10000";
                    currentOperatedLevel = 6;
                }
                else
                {
                    ScoreMasterScript.levelName = "Level6";
                    SceneManager.LoadScene("Level6");
                }
                break;
            // Any other number does nothing beyond the sound calls.
            default:

                break;

        }
        // Runs for every number, including when only the unlock panel was opened.
        AudioManager.instance.StopSound("Menu");
        
    }

    public void UseUnlockPanel()
    {

        AudioManager.instance.PlaySound("Button");
        // Toggles rather than opens, so each call flips the panel. Both branches of UnlockLevel
        // call it to close the panel that Level opened.
        unlockPanel.SetActive(!unlockPanel.activeSelf);
    }

    public void UnlockLevel()
    {
        AudioManager.instance.PlaySound("Button");
        // Example: with 500 coins, a price of 300 passes and leaves 200, while a price of 700
        // fails and opens the shop. Fewer than 300 coins always fails, whatever the price.
        if (int.Parse(scenePriceText.text) <= DataHelperScript.COINS && DataHelperScript.COINS >= 300)
        {
            
            PlayerPrefs.SetInt("Lock" + currentOperatedLevel, 0);
            DataHelperScript.COINS = DataHelperScript.COINS - int.Parse(scenePriceText.text);
            PlayerPrefs.SetInt("Coins",DataHelperScript.COINS);
            totalCoins.text = string.Empty + DataHelperScript.COINS;
            GameObject.FindGameObjectWithTag("Lock" + currentOperatedLevel).SetActive(false);
            // Updating the array here means a later tap on the same level during this visit loads
            // it instead of showing the panel.
            levelArray[currentOperatedLevel] = 0;


            // Reports the achievement as fully complete; the callback ignores success or failure.
            Social.ReportProgress(AchievementUnlock(currentOperatedLevel), 100.0f, (bool success) => {
                
            });
            UseUnlockPanel();
            congoPanel.transform.GetComponentInChildren<Text>().text = "Level Unlocked!!";
            congoPanel.SetActive(true);
        }
        else
        {
            UseUnlockPanel();
            shopPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Maps level numbers 1 to 6 to their achievement ids; any other number yields an empty string.
    /// </summary>
    string AchievementUnlock(int level)
    {
        string ach="";

        switch(level)
        {
            case 1:
                ach = LevelResources.achievement_lush_green_field;
                break;
            case 2:
                ach = LevelResources.achievement_big_post_field;
                break;
            case 3:
                ach = LevelResources.achievement_to_n_fro_field;
                break;
            case 4:
                ach = LevelResources.achievement_snowy_field;
                break;
            case 5:
                ach = LevelResources.achievement_zero_gravity_field;
                break;
            case 6:
                ach = LevelResources.achievement_trampoline_field;
                break;
            

        }

        return ach;
    }

    public void Back() {
        AudioManager.instance.PlaySound("Button");
        SceneManager.LoadScene("ChoosePlayer");
    }

    void Update()
    {
        // Refreshed every frame, so any change to the static coin count shows at once.
        totalCoins.text = string.Empty + DataHelperScript.COINS;
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Back();
        }
    }
}
