/*
 * On first launch, seeds PlayerPrefs with zero coins, levels 0 to 3 unlocked, levels 4 to 6
 * locked, volume 0.5 and ads on. It then clears FirstTime so the seeding runs once. Update moves
 * on to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FirstScript : MonoBehaviour {

    float fill = 0;
	// Use this for initialization
	void Start () {
        
        if(PlayerPrefs.GetInt("FirstTime",1)==1)
        {
            PlayerPrefs.SetInt("Coins", 0);
            PlayerPrefs.SetInt("Lock0", 0);
            PlayerPrefs.SetInt("Lock1", 0);
            PlayerPrefs.SetInt("Lock2", 0);
            PlayerPrefs.SetInt("Lock3", 0);
            PlayerPrefs.SetFloat("Volume", 0.5f);
            PlayerPrefs.SetInt("Ads", 1);

            for(int i=4;i< 7; i++)
            {
                PlayerPrefs.SetInt("Lock" + i, 1);
            }
            PlayerPrefs.SetInt("FirstTime", 0);
        }
        
        
        
	}
	
	// Update is called once per frame
	void Update () {
        // Adds 0.1 per frame, so the main menu loads after about 100 frames, a delay that depends
        // on frame rate.
        fill += 0.1f;
        if(fill>=10)
        {
            SceneManager.LoadScene("MainMenuScene");
            AudioManager.instance.PlaySound("Menu");
        }
	}
}
