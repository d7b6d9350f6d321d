/*
 * Checks the timing and game rules that the menus and matches depend on: countdown thresholds,
 * unlock prices, goal spacing, header priority, buffered jumps and turning ads off. Each test
 * moves objects and steps frames through the shared base, then reads scores, velocities, flags and
 * the printed output.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : Launch
{
    /// <summary>From 3.3: "2" below 2.5, "1" below 1.5, GO below 0.5, each within a frame.</summary>
    static void AssertCountdown(List<(float time, string text)> seen, string go)
    {
        // Starts from the first "3" seen and keeps four entries, so any text watched before it is
        // ignored.
        var steps = seen.Skip(seen.FindIndex(s => s.text == "3")).Take(4).ToList();
        Assert.Equal(new[] { "3", "2", "1", go }, steps.Select(s => s.text));
        // Counting from 3.3, the thresholds 2.5, 1.5 and 0.5 come 0.8, 1.8 and 2.8 seconds after
        // "3", which is i - 0.2, allowing one frame either way plus a small margin.
        for (int i = 1; i < 4; i++) Assert.InRange(steps[i].time - steps[0].time, i - 0.2f - Time.deltaTime - 0.001f, i - 0.2f + Time.deltaTime + 0.001f);
    }

    [Fact]
    public void CountdownsAtKickOffAfterPauseAndAfterAGoalShareTheirThresholds()
    {
        Start();
        ToField(0, go: false);
        var text = Script<GoalMasterScript>().countDownText;
        // The kick-off countdown ends with "GO !!!", while the resume countdown after a pause ends
        // with "GO!!!" without the space.
        AssertCountdown(Watch(text, 200), "GO !!!");
        Tap<ButtonOperations>(b => b.Pause());
        Script<ButtonOperations>().Pause();
        AssertCountdown(Watch(text, 200), "GO!!!");
        // A ball at x = -8.3 and height -1 is a goal on one side and x = 8.3 on the other; goal
        // countdowns are watched over 400 frames instead of 200.
        Place("Football", -8.3f, -1);
        AssertCountdown(Watch(text, 400), "GO !!!");
        Place("Football", 8.3f, -1);
        AssertCountdown(Watch(text, 400), "GO !!!");
    }

    [Fact]
    public void UnlockNeedsThePriceAndAtLeast300Coins()
    {
        // Exactly 300 coins unlocks field 1 and leaves 0, while 299 leaves the coins alone, keeps
        // the field locked and opens the shop.
        foreach (var (coins, left, locked) in new[] { (300, 0, 0), (299, 299, 1) })
        {
            NewLaunch();
            PlayerPrefs.SetInt("FirstTime", 0);
            PlayerPrefs.SetInt("Coins", coins);
            Start();
            ToChooseLevel();
            Tap<ChooseLevelScript>(c => c.Level(1));
            Tap<ChooseLevelScript>(c => c.UnlockLevel());
            // The fallback of 1 treats a missing Lock1 key as locked.
            Assert.Equal((left, locked, locked == 1),
                (PlayerPrefs.GetInt("Coins", -1), PlayerPrefs.GetInt("Lock1", 1), Script<ChooseLevelScript>().shopPanel.activeSelf));
        }
    }

    [Fact]
    public void AGoalCountsOnceWithinFourSeconds()
    {
        Start();
        ToField(0);
        Place("Football", 8.3f, -1);
        Frames(1);
        Place("Football", 0, 2);
        Frames(1);
        // Re-entering the goal one frame after leaving it does not count again, so the score stays
        // at 1.
        Place("Football", 8.3f, -1);
        Frames(1);
        Assert.Equal(1, ScoreMasterScript.myScore);

        Assert.True(RunUntil(() => Script<PlayerControllerScript>().enabled, 400));
        Place("Football", -8.3f, -1);
        Frames(1);
        var scored = Time.time;
        // After the opponent's goal, a second goal at 3.9 seconds is ignored and one at 4.05
        // seconds counts, making 2.
        foreach (var (after, total) in new[] { (3.9f, 1), (4.05f, 2) })
        {
            Place("Football", 0, 2);
            Assert.True(RunUntil(() => Time.time - scored >= after, 400));
            Place("Football", -8.3f, -1);
            Frames(1);
            Assert.Equal(total, ScoreMasterScript.oppScore);
        }
    }

    [Fact]
    public void AHeaderWinsOverAKickWhenBothReachTheBall()
    {
        Start();
        ToField(0);
        IdleComputer();
        var p = Tagged("Player").transform.position;
        // The ball is set half a unit beside the player at head height, within reach of both a
        // header and a kick.
        Place("Football", p.x + 0.5f, -0.9f);
        Tap<ButtonOperations>(b => b.Shooting(true));
        // The header sends the ball at (10, 2), checked to three decimal places.
        Assert.Equal(10, Body("Football").velocity.x, 3);
        Assert.Equal(2, Body("Football").velocity.y, 3);
        Assert.Equal("Heading", Tagged("Player").GetComponent<Animator>().played);
        Assert.True(Tagged("HitAnimHead").GetComponent<Animator>().enabled);
    }

    [Fact]
    public void AJumpPressedInTheAirFiresOnLanding()
    {
        Start();
        ToField(0);
        IdleComputer();
        var body = Body("Player");
        Tap<ButtonOperations>(b => b.Jump(true));
        Assert.True(body.velocity.y > 6);
        Frames(10);
        var rising = body.velocity.y;
        Tap<ButtonOperations>(b => b.Jump(true));
        // A press in mid-air adds no lift and only sets the jump flag, while the player keeps
        // slowing.
        Assert.True(body.velocity.y < rising && PlayerControllerScript.jump);
        float before = 0;
        // The callback records the velocity of each frame, so before holds the last value seen
        // before the flag clears on landing.
        Assert.True(RunUntil(() => !PlayerControllerScript.jump, 120, () => before = body.velocity.y));
        // On landing the body goes from falling to rising by more than 6, and it is at ground
        // level when that happens.
        Assert.True(body.velocity.y - before > 6 && before < 0);
        Assert.True(body.transform.position.y < -0.99f);
    }

    [Fact]
    public void WithAdsOffNoAdLoadsOrShows()
    {
        PlayerPrefs.SetInt("FirstTime", 0);
        PlayerPrefs.SetInt("Ads", 0);
        Start();
        ToField(0);
        Tap<ButtonOperations>(b => b.Pause());
        Tap<ButtonOperations>(b => b.Exit());
        Tap<ChoosePlayerScript>(c => c.Ronaldo());
        Tap<ChooseLevelScript>(c => c.Level(0));
        // With ads off, no ad line is printed across pause, exit, a new pick, a full match and
        // quitting.
        PlayToResult(win: true);
        Tap<GameOverScript>(g => g.Quit());
        Assert.Equal("MainMenuScene", Scene);
        Assert.DoesNotContain("ad:", Printed.ToString());
    }
}
