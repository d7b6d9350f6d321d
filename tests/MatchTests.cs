using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

/// <summary>One test for each thing a match and its fields offer.</summary>
public class MatchTests : Launch
{
    /// <summary>
    /// Last with a predicate throws when no banner line was printed, so this fails the test rather
    /// than returning an empty string.
    /// </summary>
    string LastBannerShown => Printed.ToString().Split('\n').Last(l => l.StartsWith("ad: banner") && l.Contains("shown")).Trim();

    [Fact]
    public void KickOffSpawnsThePairingAndCountsDownToPlay()
    {
        Start();
        // go is false so the countdown can be watched from its first value while both players are
        // still disabled.
        ToField(0, go: false);
        // The "(Clone)" suffix comes from Instantiate, so these names show the players were
        // spawned from prefabs.
        Assert.Equal(("Messi(Clone)", "Ronaldo(Clone)"), (Tagged("Player").name, Tagged("Player2").name));
        Assert.Equal(new Vector3(0, 0, -1.46f), Tagged("Football").transform.position);
        Assert.Equal(new[] { "messi", "ronaldo" }, Tagged("ScoreSpriteHolder").GetComponentsInChildren<Image>().Select(i => i.sprite.name));
        Assert.False(Script<PlayerControllerScript>().enabled || Script<Player2Script>().enabled);
        Assert.True(Playing("Background") && !Playing("Space"));
        // Watch keeps the starting text and each later change over 200 frames (about 3.3 s at
        // timeScale 1), so the countdown must start at "3" and show nothing else in between.
        Assert.Equal(new[] { "3", "2", "1", "GO !!!" }, Watch(Script<GoalMasterScript>().countDownText, 200).Select(s => s.text));
        Assert.True(Script<PlayerControllerScript>().enabled && Script<Player2Script>().enabled);
        var clock = Text("Timer");
        // 60 frames make one game second at timeScale 1, enough for the clock text to change.
        Frames(60);
        Assert.NotEqual(clock, Text("Timer"));

        // The second launch resets statics and prefs; setting FirstTime and Lock5 to 0 before
        // Start is what this test relies on to reach field 5.
        NewLaunch();
        PlayerPrefs.SetInt("FirstTime", 0);
        PlayerPrefs.SetInt("Lock5", 0);
        Start();
        ToField(5, go: false);
        Assert.True(Playing("Space") && !Playing("Background"));
    }

    [Fact]
    public void HumanPlayerMovesJumpsAndShoots()
    {
        Start();
        ToField(0);
        IdleComputer();
        Tap<ButtonOperations>(b => b.Move(1));
        Assert.Equal(2, Body("Player").velocity.x);
        Tap<ButtonOperations>(b => b.Move(0));
        Tap<ButtonOperations>(b => b.Jump(true));
        Assert.True(Body("Player").velocity.y > 6);
        // 120 frames let the player come down after the jump before the shot.
        Frames(120);

        var p = Tagged("Player").transform.position;
        // The ball sits 0.8 to the player's right at y -1.75, within reach of the shot, which must
        // give it velocity (10, 4).
        Place("Football", p.x + 0.8f, -1.75f);
        Tap<ButtonOperations>(b => b.Shooting(true));
        Assert.Equal(10, Body("Football").velocity.x, 3);
        Assert.Equal(4, Body("Football").velocity.y, 3);
        Assert.True(Playing("Kick"));
        var leg = Tagged("HitAnimLeg").GetComponent<Animator>();
        Assert.True(leg.enabled && leg.played == "Football");

        // With the ball on the player's own x, one frame of play must set its velocity to (1.4,
        // 7), a different response from the shot.
        Place("Football", p.x, -1.75f);
        Frames(1);
        Assert.Equal(1.4f, Body("Football").velocity.x, 3);
        Assert.Equal(7, Body("Football").velocity.y, 3);

        Place("Player", p.x, -4);
        Frames(1);
        Assert.Equal(-1, Tagged("Player").transform.position.y);
        // Gravity alone over one frame gives about 9.81 / 60 ≈ 0.16, so a fall speed below -9
        // after one frame must come from the scripts.
        Place("Player", 8.3f, 0.4f);
        Frames(1);
        Assert.True(Body("Player").velocity.y < -9);
    }

    [Fact]
    public void ComputerPlayerChasesKicksLeftAndMovesRandomlyWhenLeading()
    {
        Start();
        ToField(0);
        var start = Tagged("Player2").transform.position.x;
        Frames(30);
        var p = Tagged("Player2").transform.position;
        Assert.True(p.x < start);
        // Reads the engine's private invokes list by reflection: exactly one repeating invoke must
        // be scheduled.
        var invokes = (System.Collections.IList)typeof(Engine).GetField("invokes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.Single(invokes.Cast<object>());

        Place("Football", p.x - 0.8f, -1.75f);
        Frames(1);
        // The computer's kick mirrors the human shot: -10 here against 10 there.
        Assert.Equal(-10, Body("Football").velocity.x, 3);
        Assert.True(Playing("Kick") && Tagged("HitAnimLeg2").GetComponent<Animator>().enabled);

        Place("Football", -8.3f, -1);
        Frames(1);
        Assert.Equal(1, ScoreMasterScript.oppScore);
        // After the goal the computer stays disabled until the next kick-off ends; 400 frames is
        // the limit.
        Assert.True(RunUntil(() => Script<Player2Script>().enabled, 400));
        // Ten one-frame samples must give more than five distinct speeds, all within [-2, 2],
        // which shows random movement while leading.
        var speeds = Enumerable.Range(0, 10).Select(_ => { Frames(1); return Body("Player2").velocity.x; }).ToList();
        Assert.True(speeds.Distinct().Count() > 5 && speeds.All(v => v >= -2 && v <= 2));
    }

    [Fact]
    public void GoalCountsFreezesAndResetsForTheNextKickOff()
    {
        Start();
        ToField(0);
        // The ball is held by reference because FindGameObjectWithTag skips inactive objects and
        // the ball is inactive during the reset.
        var ball = Tagged("Football");
        var countDown = Script<GoalMasterScript>().countDownText;
        // Walking right at speed 2 for 30 frames moves the player about 1 unit, so the later x of
        // -4 proves a real reset.
        Tap<ButtonOperations>(b => b.Move(1));
        Frames(30);
        Tap<ButtonOperations>(b => b.Move(0));
        Place("Football", 8.3f, -1);
        Frames(1);
        Assert.Equal((1, 0), (ScoreMasterScript.myScore, ScoreMasterScript.oppScore));
        Assert.Equal("GOAL !!!", countDown.text);
        Assert.True(Playing("MyGoal"));
        Assert.False(Script<PlayerControllerScript>().enabled || Script<Player2Script>().enabled);
        var clock = Text("Timer");

        // 160 frames (about 2.7 s) land inside the reset: ball hidden at (2, 1, 0), countdown at
        // "3", clock frozen.
        Frames(160);
        Assert.Equal(-4, Tagged("Player").transform.position.x, 3);
        Assert.False(ball.activeSelf);
        Assert.Equal(new Vector3(2, 1, 0), ball.transform.position);
        Assert.Equal("3", countDown.text);
        Assert.Equal(clock, Text("Timer"));

        Assert.True(RunUntil(() => Script<PlayerControllerScript>().enabled, 200));
        Assert.True(ball.activeSelf && Script<Player2Script>().enabled);
        Assert.Equal("GO !!!", countDown.text);
        // In play the score reads "1 : 0"; the result screen uses "1 - 0".
        Assert.Equal("1 : 0", Text("Score"));
        Frames(60);
        Assert.NotEqual(clock, Text("Timer"));
    }

    [Fact]
    public void FullTimePlaysOnWhileDrawnThenWhistlesToTheResult()
    {
        Start();
        ToField(0);
        // The computer is idled every frame so that no goal is scored before the clock reaches
        // "0".
        Assert.True(RunUntil(() => Text("Timer") == "0", eachFrame: IdleComputer));
        // Two more seconds at "0" with the score drawn must leave play going on, with no whistle
        // yet.
        Frames(120);
        Assert.Equal(("Level0", "0"), (Scene, Text("Timer")));
        Assert.False(Playing("Whistle"));

        Place("Football", 8.3f, -1);
        Assert.True(RunUntil(() => Playing("Whistle"), 1000));
        var whistle = Time.time;
        Assert.True(RunUntil(() => Scene == "GameOverScene", 1000));
        // The scene must change 3 to 3.1 s after the whistle, that is 180 to 186 frames.
        Assert.InRange(Time.time - whistle, 3, 3.1);
        Assert.True(Playing("Menu") && !Playing("Background"));
        Assert.Equal("ad: banner 320x50 shown at Bottom", LastBannerShown);
    }

    [Fact]
    public void PauseFreezesPlayAndResumesAfterACountdown()
    {
        Start();
        ToField(0);
        var controls = Script<ButtonOperations>();
        Tap<ButtonOperations>(b => b.Pause());
        Assert.True(controls.pausePanel.gameObject.activeSelf && GoalMasterScript.pause);
        // The count covers everything printed since launch, not only what the pause printed.
        Assert.Equal(3, Count("ad: interstitial"));
        var clock = Text("Timer");
        Frames(120);
        Assert.Equal(clock, Text("Timer"));
        Assert.Equal(new Vector2(0, 0), Body("Football").velocity);
        // Setting the slider must reach AudioListener.volume exactly.
        Script<Slider>().value = 0.3f;
        Assert.Equal(0.3f, AudioListener.volume);

        // Escape closes the panel, but pause stays set until the panel's own countdown ends with
        // "GO!!!", a different text from the kick-off's "GO !!!".
        Escape();
        Assert.False(controls.pausePanel.gameObject.activeSelf);
        Assert.Equal("3", controls.countDownText.text);
        Assert.True(GoalMasterScript.pause);
        Assert.True(RunUntil(() => !GoalMasterScript.pause, 200));
        Assert.Equal("GO!!!", controls.countDownText.text);
        Frames(60);
        Assert.NotEqual(clock, Text("Timer"));

        Place("Football", 8.3f, -1);
        Frames(1);
        Tap<ButtonOperations>(b => b.Restart());
        Assert.Equal(("Level0", 0), (Scene, ScoreMasterScript.myScore));
        // After the restart's reload, the static instance must refer to the new level's script.
        Assert.Same(Script<GoalMasterScript>(), GoalMasterScript.instance);
        Tap<GoalMasterScript>(g => g.Quit());
        Assert.True(Engine.Quit);
        Tap<ButtonOperations>(b => b.Exit());
        Assert.Equal("ChoosePlayer", Scene);
        Assert.True(Playing("Menu") && !Playing("Background"));
        Assert.Equal("ad: banner 320x50 shown at Bottom", LastBannerShown);
    }

    [Fact]
    public void ResultScreenPaysForGoalsAndRestartsOrQuits()
    {
        Start();
        ToField(0);
        PlayToResult(win: true);
        // A 1-0 win pays 10 coins, and with no coins saved before, the total is 10 as well.
        Assert.Equal(("1 - 0", "WIN", "10", "10"), (Text("Score"), Text("Result"), Text("CoinsWon"), Text("TotalCoins")));
        Assert.Equal(10, PlayerPrefs.GetInt("Coins", -1));
        Assert.Equal(new[] { "messi", "ronaldo" }, Tagged("ScoreSpriteHolder").GetComponentsInChildren<Image>().Select(i => i.sprite.name));

        Tap<GameOverScript>(g => g.Restart());
        Assert.Equal(("Level0", 0, 0), (Scene, ScoreMasterScript.myScore, ScoreMasterScript.oppScore));
        Assert.True(RunUntil(() => Script<PlayerControllerScript>().enabled, 200));
        PlayToResult(win: false);
        // A defeat pays nothing, so the total stays at the 10 won earlier.
        Assert.Equal(("0 - 1", "DEFEAT", "10"), (Text("Score"), Text("Result"), Text("TotalCoins")));
        Tap<GameOverScript>(g => g.Quit());
        Assert.Equal("MainMenuScene", Scene);
    }

    [Fact]
    public void BallFreezesWhilePausedAndBouncesOffTheGround()
    {
        Start();
        ToField(0);
        IdleComputer();
        var ball = Body("Football");
        // The ball is given a velocity of (3, 1) so the pause has something to zero and the resume
        // something to restore.
        Place("Football", 0, 2, 3, 1);
        Frames(1);
        Tap<ButtonOperations>(b => b.Pause());
        Assert.Equal((new Vector2(0, 0), 0f), (ball.velocity, ball.gravityScale));
        // Pause toggles, so this second call resumes; after the countdown the saved speed 3 and
        // gravityScale 0.8 must come back.
        Tap<ButtonOperations>(b => b.Pause());
        Assert.True(RunUntil(() => !GoalMasterScript.pause, 200));
        Frames(1);
        Assert.Equal((3f, 0.8f), (ball.velocity.x, ball.gravityScale));

        // Stopping the sound first makes the next check see a new bounce rather than an earlier
        // one.
        AudioManager.instance.StopSound("Bounce");
        Place("Football", 0, -1.7f, 0, -5);
        Frames(1);
        Assert.True(Playing("Bounce"));
        // 175 / 60 ≈ 2.917 upward after one frame of falling at -5 near the ground.
        Assert.Equal(175 / 60f, ball.velocity.y, 3);
    }

    [Fact]
    public void FieldPartsShapeEachField()
    {
        PlayerPrefs.SetInt("FirstTime", 0);
        // Fields 3, 5 and 6 are unlocked by prefs before Start, as ToField cannot pick them
        // otherwise.
        foreach (var field in new[] { 3, 5, 6 }) PlayerPrefs.SetInt("Lock" + field, 0);
        Start();
        ToField(3);
        var walls = Script<BoxScript>();
        Assert.Equal(-9.39f, walls.leftWall.offset.x, 2);
        Assert.Equal(9.39f, walls.rightWall.offset.x, 2);
        Assert.Equal(6.5f, walls.topWall.offset.y, 2);
        var goal = Script<LeftGoalScript>().transform;
        var low = goal.position.y;
        Frames(60);
        // Over one second the goal must rise by between 0.1 and 2.6.
        Assert.InRange(goal.position.y - low, 0.1f, 2.6f);
        Place("Football", -6, 2);
        Frames(1);
        // Both players turn as the ball changes sides, their localScale.x always of opposite sign
        // in these checks.
        Assert.Equal((-1f, 1f), (Tagged("Player").transform.localScale.x, Tagged("Player2").transform.localScale.x));
        Place("Football", 6, 2);
        Frames(1);
        Assert.Equal((1f, -1f), (Tagged("Player").transform.localScale.x, Tagged("Player2").transform.localScale.x));

        Tap<ButtonOperations>(b => b.Exit());
        ToField(5, go: false);
        Frames(1);
        // Field 5 lowers gravity for the players to 0.7 and for the ball to 0.5.
        Assert.Equal((0.7f, 0.7f, 0.5f), (Body("Player").gravityScale, Body("Player2").gravityScale, Body("Football").gravityScale));
        Tap<ButtonOperations>(b => b.Exit());
        ToField(6, go: false);
        Frames(1);
        Assert.Equal(("player", "player", "ball"), (Tagged("Player").GetComponent<Collider2D>().sharedMaterial.name,
            Tagged("Player2").GetComponent<Collider2D>().sharedMaterial.name, Tagged("Football").GetComponent<Collider2D>().sharedMaterial.name));
    }

    [Fact]
    public void AdsShowTheStandardBannerInMenusAndTheSmallOneInMatches()
    {
        Start();
        Assert.Equal("ad: banner 320x50 shown at Bottom", LastBannerShown);
        ToField(0, go: false);
        Assert.Equal("ad: banner 275x50 shown at Bottom", LastBannerShown);
        Tap<ButtonOperations>(b => b.Exit());
        Assert.Equal("ad: banner 320x50 shown at Bottom", LastBannerShown);
        // Three interstitial lines in all by the end of this route through menu, field and back.
        Assert.Equal(3, Count("ad: interstitial"));
    }
}
