using UnityEngine;

/// <summary>
/// Shop button handlers. Each one plays the click sound and then forwards to IAPManager.Instance,
/// which must already exist.
/// </summary>
public class IAPModel : MonoBehaviour
{
    public GameObject congoPanel, tryAgainPanel;
    
    void Start()
    {
        
    }

    #region to buy coins or no-ads
    //to buy 1500 coins
    public void Buy1500()
    {
        AudioManager.instance.PlaySound("Button");
        IAPManager.Instance.Buy1500Coins();
    }

    //to buy 3000 coins
    public void Buy3000()
    {
        AudioManager.instance.PlaySound("Button");
        IAPManager.Instance.Buy3000Coins();
    }

    //to buy 7000 coins
    public void Buy7000()
    {
        AudioManager.instance.PlaySound("Button");
        IAPManager.Instance.Buy7000Coins();
    }

    //to buy 10000 coins
    public void Buy10000()
    {
        AudioManager.instance.PlaySound("Button");
        IAPManager.Instance.Buy10000Coins();
    }

    //button to buy noAds
    public void BuyNoAds()
    {
        AudioManager.instance.PlaySound("Button");
        IAPManager.Instance.BuyNoAds();
    }

    #endregion

    #region congrulate panel

    //TO CLOSE THE CONGRULATIONS PANEL
    public void CongratulationPanel()
    {
        AudioManager.instance.PlaySound("Button");
        // This only hides the panel. The purchase was already applied in ProcessPurchase.
        congoPanel.SetActive(false);
    }

    //TO CLOSE TRY AGAIN PANEL
    public void TryAgainPanel()
    {
        AudioManager.instance.PlaySound("Button");
        tryAgainPanel.SetActive(false);

    }

    #endregion
}
