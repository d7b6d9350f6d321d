// Lays out each scene in code, as Unity's scene files would: just the objects, tags, layers and
// wired fields that the scripts look up, in an order that lets each Start find what it needs.
// Art and clips are blank placeholders.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static class Scenes
{
    const int GroundLayer = 8, FootballLayer = 9;

    public static void Register()
    {
        Engine.Register("SplashScene", Splash);
        Engine.Register("MainMenuScene", MainMenu);
        Engine.Register("ChoosePlayer", () => Obj("ChoosePlayer").AddComponent<ChoosePlayerScript>());
        Engine.Register("ChooseLevel", ChooseLevel);
        for (int i = 0; i < 7; i++)
        {
            string name = "Level" + i;
            Engine.Register(name, () => Level(name));
        }
        Engine.Register("GameOverScene", GameOver);
    }

    static GameObject Obj(string name, Transform parent = null, string tag = "Untagged", float x = 0, float y = 0)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Text Label(string name, Transform parent = null, string words = "")
    {
        var text = Obj(name, parent).AddComponent<Text>();
        text.text = words;
        return text;
    }

    /// <summary>A hidden panel; one that shows words has a Text child.</summary>
    static GameObject Panel(string name, string words = null)
    {
        var panel = Obj(name);
        panel.SetActive(false);
        if (words != null) Label(name + "Text", panel.transform, words);
        return panel;
    }

    static Slider VolumeSlider(GameObject panel, Action changed)
    {
        var slider = Obj("VolumeSlider", panel.transform).AddComponent<Slider>();
        slider.onValueChanged = changed;
        return slider;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static void Splash()
    {
        Obj("FirstScript").AddComponent<FirstScript>();
        var audio = Obj("AudioManager").AddComponent<AudioManager>();
        var sounds = new[] { "Button", "Menu", "Background", "Space", "Kick", "Bounce", "Whistle", "MyGoal", "OppGoal" }
            .Select(n => new Sound { name = n, clip = new AudioClip(n) }).ToArray();
        // Set into the serialized field, as Unity's loader would.
        typeof(AudioManager).GetField("sounds", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(audio, sounds);
        Obj("DataHelper").AddComponent<DataHelperScript>();
        Obj("Ads").AddComponent<AdsScript>();
        Obj("ScoreMaster").AddComponent<ScoreMasterScript>();
    }

    /// <summary>The store's buttons and its two answer panels; returns the congratulations panel.</summary>
    static GameObject Shop()
    {
        var congo = Panel("CongratulationsPanel", "");
        var tryAgain = Panel("PurchaseFailedPanel", "Purchase failed, try again");
        var manager = Obj("IAPManager").AddComponent<IAPManager>();
        manager.congoPanel = congo;
        manager.tryAgainPanel = tryAgain;
        var model = Obj("IAPModel").AddComponent<IAPModel>();
        model.congoPanel = congo;
        model.tryAgainPanel = tryAgain;
        return congo;
    }

    static void MainMenu()
    {
        var menu = Obj("MainMenu").AddComponent<MainMenuScript>();
        menu.TryAgainPanel = Panel("SignInPanel", "Sign-in failed, try again");
        menu.exitPanel = Panel("ExitPanel", "Quit the game?");
        menu.ShopPanel = Panel("ShopPanel", "Shop");
        menu.messi = Obj("MessiImage");
        menu.messi.AddComponent<Image>();
        menu.ronaldo = Obj("RonaldoImage");
        menu.ronaldo.AddComponent<Image>();
        menu.coins = Label("Coins");
        menu.music = Panel("MusicPanel");
        VolumeSlider(menu.music, menu.onVolumeChanged);
        Shop();
    }

    static void ChooseLevel()
    {
        var levels = Obj("ChooseLevel").AddComponent<ChooseLevelScript>();
        levels.unlockPanel = Panel("UnlockPanel");
        levels.sceneNameText = Label("FieldName", levels.unlockPanel.transform);
        levels.scenePriceText = Label("FieldPrice", levels.unlockPanel.transform);
        levels.shopPanel = Panel("ShopPanel", "Shop");
        levels.totalCoins = Label("Coins");
        for (int i = 0; i < 7; i++) Obj("Padlock" + i, tag: "Lock" + i);
        levels.congoPanel = Shop();
        Obj("ShopHelper").AddComponent<ShopHelperScript>().ShopPanel = levels.shopPanel;
    }

    static void ScoreSprites()
    {
        var holder = Obj("ScoreSpriteHolder", tag: "ScoreSpriteHolder");
        Obj("Player1Star", holder.transform).AddComponent<Image>();
        Obj("Player2Star", holder.transform).AddComponent<Image>();
    }

    static GameObject Body(string name, string tag)
    {
        var body = Obj(name, tag: tag);
        body.AddComponent<Rigidbody2D>();
        Box(body, 0.8f, 1.6f);
        body.AddComponent<Animator>();
        return body;
    }

    static void HitEffect(GameObject player, string tag) => Obj(tag, player.transform, tag).AddComponent<Animator>().enabled = false;

    static Transform Human(string name) => Engine.Prefab(() =>
    {
        var player = Body(name, "Player");
        var control = player.AddComponent<PlayerControllerScript>();
        control.groundCheck = Obj("GroundCheck", player.transform, y: -0.8f).transform;
        control.headTransform = Obj("Head", player.transform, y: 0.8f).transform;
        control.shootTransform = Obj("Foot", player.transform, x: 0.5f, y: -0.6f).transform;
        control.whatIsGround = 1 << GroundLayer;
        control.footballLayer = 1 << FootballLayer;
        HitEffect(player, "HitAnimHead");
        HitEffect(player, "HitAnimLeg");
        player.AddComponent<FlipScriptPlayer1>();
        return player;
    }).transform;

    static Transform Computer(string name, Transform midPoint, Transform[] waypoints) => Engine.Prefab(() =>
    {
        var player = Body(name, "Player2");
        var control = player.AddComponent<Player2Script>();
        control.groundCheck = Obj("GroundCheck", player.transform, y: -0.8f).transform;
        control.headTransform = Obj("Head", player.transform, y: 0.8f).transform;
        control.shootTransform = Obj("Foot", player.transform, x: -0.5f, y: -0.6f).transform;
        control.whatIsGround = 1 << GroundLayer;
        control.footballLayer = 1 << FootballLayer;
        control.midPoint = midPoint;
        control.WavePointsForPlayer2 = waypoints;
        HitEffect(player, "HitAnimHead2");
        HitEffect(player, "HitAnimLeg2");
        player.AddComponent<FlipScriptPlayer2>();
        return player;
    }).transform;

    /// <summary>Level0 to Level6: the camera sees x -8.9 to 8.9 and y -5 to 5; the ground's top is at y -2.</summary>
    static void Level(string name)
    {
        Obj("Main Camera", tag: "MainCamera").AddComponent<Camera>().transform.localPosition = new Vector3(0, 0, -10);
        var walls = Obj("Walls").AddComponent<BoxScript>();
        walls.leftWall = Box(walls.gameObject, 1, 17);
        walls.rightWall = Box(walls.gameObject, 1, 17);
        walls.topWall = Box(walls.gameObject, 18, 1);
        var ground = Obj("Ground", y: -2.5f);
        ground.layer = GroundLayer;
        Box(ground, 20, 1);

        var countDown = Label("Countdown", words: "3");
        countDown.gameObject.AddComponent<Animator>();
        var leftGoal = Obj("LeftGoal", x: -8.3f, y: -1);
        Box(leftGoal, 1, 2.5f, true);
        leftGoal.AddComponent<LeftGoalScript>().countDownText = countDown;
        Box(Obj("LeftGoalPost", leftGoal.transform, y: 1.4f), 1.2f, 0.3f, true);
        var rightGoal = Obj("RightGoal", x: 8.3f, y: -1);
        Box(rightGoal, 1, 2.5f, true);
        rightGoal.AddComponent<RightGoalScript>().countDownText = countDown;
        Box(Obj("RightGoalPost", rightGoal.transform, "RightGoalpost", y: 1.4f), 1.2f, 0.3f, true);

        var start1 = Obj("Player1StartPoint", tag: "Player1StartPoint", x: -4, y: -1.2f).transform;
        var start2 = Obj("Player2StartPoint", tag: "Player2StartPoint", x: 4, y: -1.2f).transform;
        Obj("Player1BallRelease", tag: "Player1BallRelease", x: -2, y: 1);
        Obj("Player2BallRelease", tag: "Player2BallRelease", x: 2, y: 1);
        var midPoint = Obj("MidPoint", y: -1.2f).transform;
        var waypoints = new[] { 6f, 3f, 1f, -1f }.Select((x, i) => Obj("WayPoint" + i, x: x, y: -1.2f).transform).ToArray();
        ScoreSprites();

        var players = Obj("SetPlayer").AddComponent<SetPlayerScript>();
        players.football = Engine.Prefab(() =>
        {
            var ball = Obj("Football", tag: "Football");
            ball.layer = FootballLayer;
            ball.AddComponent<Rigidbody2D>().gravityScale = 0.8f;
            Box(ball, 0.5f, 0.5f);
            ball.AddComponent<BallScript>();
            return ball;
        }).transform;
        players.messiPlayer1 = Human("Messi");
        players.ronaldoPlayer1 = Human("Ronaldo");
        players.messiPlayer2 = Computer("Messi", midPoint, waypoints);
        players.ronaldoPlayer2 = Computer("Ronaldo", midPoint, waypoints);
        players.point1 = start1;
        players.point2 = start2;

        var master = Obj("GoalMaster").AddComponent<GoalMasterScript>();
        master.scoreText = Label("Score");
        master.timerText = Label("Timer");
        master.countDownText = countDown;
        master.messi = new Sprite("messi");
        master.ronaldo = new Sprite("ronaldo");

        var pausePanel = Panel("PausePanel", "Paused");
        var controls = Obj("Controls").AddComponent<ButtonOperations>();
        controls.pausePanel = pausePanel.transform;
        controls.countDownText = countDown;
        controls.musicSlider = VolumeSlider(pausePanel, controls.onVolumeChanged);

        if (name == "Level3")
        {
            var upDown = Obj("UpDown").AddComponent<UpDownScript>();
            upDown.leftGoal = leftGoal.transform;
            upDown.rightGoal = rightGoal.transform;
        }
        if (name == "Level5") Obj("GravityController").AddComponent<GravityControllerScript>();
        if (name == "Level6")
        {
            var materials = Obj("PhysicMaterial").AddComponent<PhysicMaterialScript>();
            materials.player = new PhysicsMaterial2D { name = "player" };
            materials.ball = new PhysicsMaterial2D { name = "ball" };
        }
    }

    static void GameOver()
    {
        var over = Obj("GameOver").AddComponent<GameOverScript>();
        over.gameOverScoreText = Label("Score");
        over.gameOverResultText = Label("Result");
        over.gameOverCoins = Label("CoinsWon");
        over.totalCoins = Label("TotalCoins");
        over.messi = new Sprite("messi");
        over.ronaldo = new Sprite("ronaldo");
        ScoreSprites();
    }
}
