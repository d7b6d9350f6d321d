/*
 * Drives the menus the way a player would, checking saved preferences, sign-in, ads, scene
 * changes, field unlocking and the coin shop. Each test calls Start, then taps methods on the live
 * scripts and checks panels, the loaded scene, PlayerPrefs and the printed output. Purchases fail
 * unless a test approves the next one first, so declined and approved buys can be told apart.
 */
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing the menus offer, in the order a player meets them.</summary>
public class MenuTests : Launch
{
    [Fact]
    public void FirstLaunchSavesDefaultsAndASecondLaunchKeepsTheCoins()
    {
        var file = Path.GetTempFileName();
        NewLaunch(file);
        Start();
        // Lock keys hold 0 for an unlocked field and 1 for a locked one.
        var keys = new[] { "Coins", "Lock0", "Lock1", "Lock2", "Lock3", "Lock4", "Lock5", "Lock6", "Ads", "FirstTime" };
        // The fallback of -1 shows a key that was never written: fields 0 to 3 start unlocked, 4
        // to 6 locked, ads on, and the first-launch flag cleared once defaults are saved.
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 1, 1, 1, 1, 0 }, keys.Select(k => PlayerPrefs.GetInt(k, -1)));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Volume", -1));
        Assert.True(Playing("Menu"));
        Assert.False(Social.localUser.authenticated);

        // Only the next purchase is approved, so this buy adds coins.
        UnityPurchasing.ApproveNextPurchaseInTests();
        Tap<IAPModel>(m => m.Buy1500());
        // Relaunching on the same file reloads what was saved, so the 1500 bought coins remain and
        // field 4 stays locked.
        NewLaunch(file);
        Start();
        Assert.Equal("1500", Text("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Lock4", -1));
        File.Delete(file);
    }

    [Fact]
    public void AchievementsAskToSignInAgainUntilSignedIn()
    {
        Start();
        var menu = Script<MainMenuScript>();
        // While signed out, asking for achievements shows the try-again panel instead of the list.
        Tap<MainMenuScript>(m => m.Achievement());
        Assert.True(menu.TryAgainPanel.activeSelf);
        Assert.DoesNotContain("achievements:", Printed.ToString());

        // Closing the try-again panel retries the sign-in, which now succeeds.
        PlayGamesLocalUser.LetTestsSignIn();
        Tap<MainMenuScript>(m => m.CloseTryagainPanel());
        Assert.False(menu.TryAgainPanel.activeSelf);
        Assert.True(DataHelperScript.instance.isConnectedToGoogleService);
        Tap<MainMenuScript>(m => m.Achievement());
        Assert.Contains("achievements:", Printed.ToString());
    }

    [Fact]
    public void PickingADifficultyShowsAnAdAndOpensThePlayerChoice()
    {
        Start();
        Tap<MainMenuScript>(m => m.ChoosePlayerScene(1));
        Assert.Contains("ad: interstitial", Printed.ToString());
        Assert.Equal(1, DataHelperScript.instance.difficultyLevel);
        Assert.Equal("ChoosePlayer", Scene);
    }

    [Fact]
    public void MenuExtrasToggleTheirPanelsAndSaveTheVolume()
    {
        Start();
        var menu = Script<MainMenuScript>();
        Tap<MainMenuScript>(m => m.MusicPanel());
        // The slider opens at the saved volume of 0.5.
        Assert.Equal(0.5f, Script<Slider>().value);
        // Moving the slider sets the listener volume and saves it in the same step.
        Script<Slider>().value = 0.8f;
        Assert.Equal(0.8f, AudioListener.volume);
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("Volume", -1));
        // A second tap on the same button hides the music panel again.
        Tap<MainMenuScript>(m => m.MusicPanel());
        Assert.False(menu.music.activeSelf);

        Tap<MainMenuScript>(m => m.RateUs());
        Assert.Contains("open url: http://play.google.com/store/apps/details?id=com.game.footmaniac", Printed.ToString());
        Tap<MainMenuScript>(m => m.Back());
        Assert.True(menu.exitPanel.activeSelf);
        // Escape dismisses the exit panel without quitting.
        Escape();
        Assert.False(menu.exitPanel.activeSelf);
        Tap<MainMenuScript>(m => m.OpenShopPanel());
        Assert.True(menu.ShopPanel.activeSelf);
        Assert.False(menu.messi.activeSelf || menu.ronaldo.activeSelf);
        Tap<MainMenuScript>(m => m.Quit());
        Assert.True(UnityStandIn.Engine.Quit);
    }

    [Fact]
    public void PickingAStarSetsBothPlayersAndBackReturnsToTheMenu()
    {
        Start();
        Tap<MainMenuScript>(m => m.ChoosePlayerScene(0));
        Tap<ChoosePlayerScript>(c => c.Ronaldo());
        Assert.Equal(("ronaldo", "messi"), (ScoreMasterScript.player1, ScoreMasterScript.player2));
        Assert.Equal("ChooseLevel", Scene);
        Tap<ChooseLevelScript>(c => c.Back());
        Tap<ChoosePlayerScript>(c => c.Messi());
        Assert.Equal(("messi", "ronaldo"), (ScoreMasterScript.player1, ScoreMasterScript.player2));
        // By here three interstitials are expected, covering the difficulty pick and both star
        // picks.
        Assert.Equal(3, Count("ad: interstitial"));
        Tap<ChooseLevelScript>(c => c.Back());
        Escape();
        Assert.Equal("MainMenuScene", Scene);
    }

    [Fact]
    public void PickingAFieldLoadsAnUnlockedOneAndOffersALockedOne()
    {
        Start();
        ToChooseLevel();
        // A Lock-tagged overlay appears only on locked fields, so field 3 has none and field 4 has
        // one.
        Assert.Null(Tagged("Lock3"));
        Assert.NotNull(Tagged("Lock4"));
        Tap<ChooseLevelScript>(c => c.Level(4));
        var levels = Script<ChooseLevelScript>();
        Assert.True(levels.unlockPanel.activeSelf);
        // Field 4 is shown as costing 3000 coins.
        Assert.Equal(("Snowy Field", "3000"), (levels.sceneNameText.text, levels.scenePriceText.text));
        // Picking a locked field only offers it and loads nothing.
        Assert.False(Playing("Menu"));
        Tap<ChooseLevelScript>(c => c.UseUnlockPanel());
        Tap<ChooseLevelScript>(c => c.Level(2));
        // An unlocked field loads the scene named Level plus its index.
        Assert.Equal("Level2", ScoreMasterScript.levelName);
        Assert.Equal("Level2", Scene);
    }

    [Fact]
    public void UnlockingAFieldTakesItsPriceOrOpensTheShop()
    {
        PlayerPrefs.SetInt("FirstTime", 0);
        // Starting at 3500 coins, with the first-launch flag cleared.
        PlayerPrefs.SetInt("Coins", 3500);
        PlayGamesLocalUser.LetTestsSignIn();
        Start();
        ToChooseLevel();
        var levels = Script<ChooseLevelScript>();
        Tap<ChooseLevelScript>(c => c.Level(4));
        Tap<ChooseLevelScript>(c => c.UnlockLevel());
        // 3500 less the 3000 price leaves 500, and Lock4 drops to 0.
        Assert.Equal((500, 0), (PlayerPrefs.GetInt("Coins", -1), PlayerPrefs.GetInt("Lock4", -1)));
        Assert.Null(Tagged("Lock4"));
        Assert.Equal("Level Unlocked!!", levels.congoPanel.GetComponentInChildren<Text>().text);
        Assert.True(levels.congoPanel.activeSelf && !levels.unlockPanel.activeSelf);
        // Unlocking the snowy field reports that achievement at 100.
        Assert.Equal(100, PlayGamesPlatform.Instance.achievements[LevelResources.achievement_snowy_field]);

        Tap<ChooseLevelScript>(c => c.Level(5));
        // 500 coins cannot pay for field 5, so the shop opens and the balance stays at 500.
        Tap<ChooseLevelScript>(c => c.UnlockLevel());
        Assert.True(levels.shopPanel.activeSelf);
        Assert.Equal(500, DataHelperScript.COINS);
        // The newly unlocked field 4 now loads straight away.
        Tap<ChooseLevelScript>(c => c.Level(4));
        Assert.Equal("Level4", Scene);
    }

    [Fact]
    public void ShopDeclinedShowsTryAgainAndApprovedPurchasesPay()
    {
        Start();
        ToChooseLevel();
        Tap<ShopHelperScript>(h => h.OpenShopPanel());
        Assert.True(Script<ChooseLevelScript>().shopPanel.activeSelf);
        var manager = Script<IAPManager>();
        // Without approval the purchase is declined: the try-again panel shows and no coins are
        // added.
        Tap<IAPModel>(m => m.Buy3000());
        Assert.True(manager.tryAgainPanel.activeSelf);
        Assert.Equal(0, DataHelperScript.COINS);
        Tap<IAPModel>(m => m.TryAgainPanel());
        Assert.False(manager.tryAgainPanel.activeSelf);

        foreach (var buy in new System.Action<IAPModel>[] { m => m.Buy1500(), m => m.Buy3000(), m => m.Buy7000(), m => m.Buy10000() })
        {
            UnityPurchasing.ApproveNextPurchaseInTests();
            Tap(buy);
        }
        // Starting from 0 coins, 1500 + 3000 + 7000 + 10000 gives 21500.
        Assert.Equal(21500, PlayerPrefs.GetInt("Coins", -1));
        Assert.Equal("Bought 10000 coins", manager.congoPanel.GetComponentInChildren<Text>().text);
        UnityPurchasing.ApproveNextPurchaseInTests();
        Tap<IAPModel>(m => m.BuyNoAds());
        // Buying no-ads sets the ads flag to 0 both in memory and in PlayerPrefs.
        Assert.Equal((0, 0), (DataHelperScript.Ads, PlayerPrefs.GetInt("Ads", -1)));
        Tap<IAPModel>(m => m.CongratulationPanel());
        Assert.False(manager.congoPanel.activeSelf);
        // With ads off, going back and picking a player again prints no further ad lines.
        var adsBefore = Count("ad: ");
        Tap<ChooseLevelScript>(c => c.Back());
        Tap<ChoosePlayerScript>(c => c.Messi());
        Assert.Equal(adsBefore, Count("ad: "));
    }
}
