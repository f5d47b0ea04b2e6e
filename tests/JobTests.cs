/*
 * Each test drives the game with the Play helpers: typed commands joined by semicolons (wait,
 * click, press, move and release at world points, key, type), then checks the text Show returns,
 * the Log, or static state such as CurrencyManager.CoinNumber and AdmobSDKManager.AdsRemoved.
 * Start takes save entries such as "long coin 7" that seed the save before the host runs. Level(n,
 * ...) opens level n the same way. Restart starts the host again on the save written so far, which
 * is how persisted settings and progress are checked. Static switches such as StoreStandIn.Pays
 * are set inside try/finally so a failing assertion cannot leave a paying store to later tests.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Pelnelin;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// One test a job, started the way the program starts it: the host on a fresh save
/// folder, typed commands, and what the screen, the log or the save then hold.
/// </summary>
public class JobTests
{
    [Fact]
    public void StartUpMigratesAnOldSaveStartsTheServicesAndOpensTheMenu()
    {
        // A save of install version 0: star lists but no star total.
        Start("intlist 0 2,3,1");
        // The Preload scene is up at 1.4 s and the menu only by 1.7 s; the star total comes from
        // the lists, 2 + 3 + 1 = 6.
        Assert.Contains("scene Preload", Show("wait 1.4"));
        Assert.Contains("scene MainMenu | totals: coins 0, stars 6", Show("wait 0.3"));
        Assert.True(Log.Contains("GameAnalytics: initialized") && AdmobSDKManager.InstanceExists && IAPManager.InstanceExists);
        // The loading popup covers each scene change until the scene is there.
        foreach (var button in new[] { "levelMenuButton", "LevelMenuButton#0" })
        {
            // The popup already shows in the frame of the click, and 0.2 s later the new scene has
            // replaced it.
            Assert.Contains("loadingText: \"LOADING\"", Show("click " + button));
            Assert.DoesNotContain("LOADING", Show("wait 0.2"));
        }
    }

    /// <summary>
    /// Two finished levels make level 2 the next one to play. Eleven finished levels cover levels 0
    /// to 10, and 10 is the last, so Play falls back to the level menu.
    /// </summary>
    [Theory]
    [InlineData("3,2", "scene Level2")]
    [InlineData("3,3,3,3,3,3,3,3,3,3,3", "scene LevelMenu")]
    public void MainMenuShowsTotalsPlaysTheNextLevelAndEscapeQuits(string done, string played)
    {
        // With install_version 1 there is no migration, so the stored totals are shown as they
        // are: with eleven 3s the lists sum to 33, yet the menu shows 5 stars.
        Start("intlist 0 " + done, "long coin 7", "long star 5", "int install_version 1");
        var menu = Show("wait 2");
        Assert.Contains("coinText: \"7\"\n  starText: \"5\"", menu);
        Assert.Contains("scene LevelMenu", Show("click levelMenuButton;wait 0.5"));
        Assert.Contains(played, Show("click backButton;wait 0.5;click playButton;wait 0.5"));
        Restart();
        // Escape on the main menu calls Application.Quit, which sets the flag
        // EngineHost.QuitRequested reads.
        Run("wait 2;key Escape");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void SoundAndMusicTogglesAreSavedAtOnceAndStopTheMusic()
    {
        Start();
        // The icon changes in the frame of the click.
        Assert.Contains("soundButtonIcon=soundOff", Show("wait 2;click soundButton"));
        // After the restart the sound stays off, so the toggle was saved before the host ended.
        Restart();
        var menu = Show("wait 2;click musicButton;wait 0.1");
        Assert.Contains("soundButtonIcon=soundOff", menu);
        Assert.Contains("musicButtonIcon=musicOff", menu);
        Assert.Contains("music stopped", menu);
        // After this restart the music starts stopped, and one click starts it again.
        Restart();
        Assert.Contains("music stopped", Show("wait 2"));
        Assert.Contains("music playing", Show("click musicButton;wait 0.1"));
    }

    [Fact]
    public void RemoveAdsIsRefusedByTheStoreAndAPaidPurchaseRemovesAdsAndTheButton()
    {
        Start();
        // The store refuses unpaid purchases, so the button is still listed and ads stay on.
        Assert.Contains("[RemoveAdsButton]", Show("wait 2;click RemoveAdsButton;wait 0.1"));
        Assert.False(AdmobSDKManager.AdsRemoved);
        try
        {
            StoreStandIn.Pays = true;
            Assert.DoesNotContain("RemoveAdsButton", Show("click RemoveAdsButton;wait 0.1"));
        }
        finally
        {
            StoreStandIn.Pays = false;
        }
        // The paid purchase survives a restart: ads stay removed and the menu never lists the
        // button again.
        Restart();
        Assert.True(AdmobSDKManager.AdsRemoved);
        Assert.DoesNotContain("RemoveAdsButton", Show("wait 2"));
    }

    [Fact]
    public void LevelMenuShowsLocksAndStarsAndOpensUnlockedLevels()
    {
        // Two entries mark levels 0 and 1 as done with 3 stars and 1 star, which unlocks level 2;
        // level 3 stays locked.
        Start("intlist 0 3,1", "int install_version 1");
        var menu = Show("wait 2;click levelMenuButton;wait 0.5");
        Assert.Contains("[container/LevelMenuButton#0] buttonIcon=unlocked star1=star star2=star star3=star levelNoText: \"0\"", menu);
        Assert.Contains("[container/LevelMenuButton#1] buttonIcon=unlocked star1=star levelNoText: \"1\"", menu);
        Assert.Contains("[container/LevelMenuButton#2] buttonIcon=unlocked levelNoText: \"2\"", menu);
        Assert.Contains("[container/LevelMenuButton#3] buttonIcon=locked levelNoText: \"3\"", menu);
        // Clicking a locked level stays on the level menu.
        Assert.Contains("scene LevelMenu", Show("click LevelMenuButton#3;wait 0.5"));
        Assert.Contains("scene Level2", Show("click LevelMenuButton#2;wait 0.5"));
    }

    [Fact]
    public void PlayingALevelWrapsTheRopeSendsTheRidersAndCompletesAtTheEnd()
    {
        Level(1);
        // Leg1 drags the rope from the start at (1,1) over the peg at (8,0) to the hook at
        // (14,-6); green means riders can be sent.
        Assert.Contains("hook (14,-6) green (can send), rope (1,1) (8,0) (14,-6)", Show(Leg1));
        var atStation = Show(Send);
        // At least one rider arrives, and no more than the 20 the Start station holds.
        Assert.InRange(Number(Line(atStation, "station Station1"), "riders waiting (\\d+)"), 1, 20);
        // Once riders wait at the station, the hook turns red at (16.5,-5) and is ready for the
        // next leg.
        Assert.Contains("hook (16.5,-5) red (can move)", atStation);
        Assert.Contains("LevelCompletePopup:", Show(Leg2, SendToEnd));
    }

    [Theory]
    [InlineData(1, "scene Level2")]
    [InlineData(10, "scene MainMenu")]
    public void LevelCompleteSavesProgressAndCoinsAndOffersDoubleCoinsAndContinue(int level, string next)
    {
        // Levels 1 and 10 share level 1's layout; 10 is the last.
        Level(level);
        Run(Leg1, Send, Leg2, SendToEnd);
        DalDataManager.Load();
        // Level 1 expects 3 stars, level + 1 unlocked (2 after level 1) and 2 coins, the two coins
        // that lie along the rope.
        Assert.Equal((3, level + 1, 2L), (LevelDataManager.GetStarNumber(LevelListData.Type.ZipLine, level),
            LevelDataManager.GetLastUnlockedLevelNo(LevelListData.Type.ZipLine), CurrencyManager.CoinNumber));
        Run("click rewardedCoinButton;wait 1");
        // The rewarded video doubles the level's 2 coins to 4.
        Assert.Equal(4L, CurrencyManager.CoinNumber);
        Assert.Contains($"Firebase event: rewarded_shown level={level}", Log);
        Assert.Contains(next, Show("click continueButton;wait 0.5"));
    }

    [Theory]
    [InlineData(1, "ArrowShooter", 0, 2.5f, 2)]
    [InlineData(1, "PeriodicFence", 0, -1.2f, 1.5f)]
    [InlineData(2, "SteadyFence", 0, -1.2f, 0.1f)]
    [InlineData(2, "Mine", 0, 0, 0.1f)]
    [InlineData(2, "LandMine", 0, 0, 1.5f)]
    [InlineData(2, "Rotator", 1, 2.8f, 2)]
    [InlineData(3, "Spikes", 0, 0, 0.1f)]
    [InlineData(3, "Saw", 0, -1, 2)]
    public void TrapsKillARiderInTheirReach(int level, string trap, float dx, float dy, float seconds)
    {
        // A waiting rider put where the trap reaches: the arrows' way, the fences' wires, the mines,
        // the sweep of the laser on its rotator, the spikes and the saw's path.
        Level(level);
        // dudes is a linked list; its first rider is still waiting at the start.
        var rider = Object.FindObjectOfType<DudeController>().dudes.First.Value;
        rider.transform.position = Host.Find(trap).transform.position + new Vector3(dx, dy);
        // Invariant formatting writes 2.5 with a point, so the command parses the same under any
        // culture.
        Run(System.FormattableString.Invariant($"wait {seconds}"));
        Assert.True(rider.killed);
    }

    [Fact]
    public void CoinsArePickedBankedAtAStationAndReturnedByAStationRestart()
    {
        Level(1);
        Run(Leg1, Send, Leg2, "press 20 5;wait 0.5;release");
        // Both coins were taken: the one at (4.5,0.5) on the first leg and the one at (17,-6.1)
        // after the station.
        Assert.Equal("coins (4.5,0.5) taken (17,-6.1) taken", Line(Show(), "coins"));
        var restarted = Show("click restartButton;click restartFromCheckPointButton;wait 0.5");
        // Restarting from the station gives back only the coin taken after it; the one before
        // stays taken.
        Assert.Equal("coins (4.5,0.5) taken (17,-6.1)", Line(restarted, "coins"));
        Run(Leg2, SendToEnd);
        // The two coins are banked once the level is finished.
        Assert.Equal(2L, CurrencyManager.CoinNumber);
        // Retrying a completed level shows no coins to collect.
        Assert.Equal("coins (4.5,0.5) taken (17,-6.1) taken", Line(Show("click LevelCompletePopup/restartButton;wait 0.5"), "coins"));
    }

    [Fact]
    public void TheExtraRiderPowerUpBringsItsRidersAlong()
    {
        Level(1);
        // Restarting from the station while riders slide over the power-up brings back only the
        // riders that reached the station, and the power-up with its standing riders.
        var restarted = Show(Leg1, Send, Leg2, "press 20 5;wait 1.5;release;click restartButton;click restartFromCheckPointButton;wait 1");
        // The riders counted on the level equal the riders waiting at the station.
        Assert.Equal(Number(Line(restarted, "station Station1"), "riders waiting (\\d+)"), Number(restarted, "riders (\\d+),"));
        Assert.Contains("standing riders 6", restarted);
        Run(Leg2, "press 20 5");
        // Every rider seen on the way; the ones the power-up adds are new.
        var riders = Object.FindObjectOfType<DudeController>().dudes;
        var seen = riders.ToList();
        int before = seen.Count;
        // 600 waits of 0.0167 s make about 10 s of play, long enough for all riders to reach the
        // End.
        for (int frame = 0; frame < 600; frame++)
        {
            Run("wait 0.0167");
            // Except keeps only riders not seen yet, so each rider is counted once.
            seen.AddRange(riders.Except(seen));
        }
        // Six new riders, all carried down the rope to the End.
        var end = Host.Find("End").transform.position;
        Assert.Equal(6, seen.Count - before);
        // A new rider counts as carried when it is alive and within 3 units of the End.
        Assert.All(seen.Skip(before), r => Assert.True(!r.killed && (r.transform.position - end).magnitude < 3));
        Assert.Contains("standing riders 0", Show("release"));
    }

    [Fact]
    public void GameOverWhenTheStarsFallToZeroAndRestartFromTheStation()
    {
        Level(3);
        // Riders sent down this path on level 3 are lost until the game over popup opens.
        var over = Show("press 2.5 1;move 4.5 1;move 9.5 1;move 14 -6;release", "press 20 5;wait 3;release");
        Assert.Contains("GameOverPopup:", over);
        var again = Show("click GameOverPopup/restartButton;wait 0.5");
        Assert.DoesNotContain("GameOverPopup", again);
        // A restart from game over puts all 20 riders back at the Start station.
        Assert.Contains("riders waiting 20", Line(again, "station Start"));
    }

    [Fact]
    public void PauseStopsPlayAndOffersResumeRestartAndMenus()
    {
        Level(1);
        var paused = Show("key Escape");
        Assert.Contains("levelNameText: \"LEVEL #1\"", paused);
        // While paused the arrow shooter line is the same after 1 s, so nothing moves; after
        // Resume it changes.
        Assert.Equal(Line(paused, "arrow shooter"), Line(Show("wait 1"), "arrow shooter"));
        Assert.NotEqual(Line(paused, "arrow shooter"), Line(Show("click resumeButton;wait 1"), "arrow shooter"));
        // Restart from pause puts the hook back at (2.5,1), where Leg1 picks it up.
        Assert.Contains("hook (2.5,1)", Show(Leg1, "click pauseButton;click PausePopup/restartButton;wait 0.5"));
        Assert.Contains("scene LevelMenu", Show("key Escape;click PausePopup/levelMenuButton;wait 0.5"));
    }

    [Fact]
    public void RestartPopupRestartsFromTheStationOrTheStartOrCloses()
    {
        Level(2);
        var reached = Line(Show("press 2.5 1;move 7 1;move 14 -6;release", "press 20 5;wait 5;release"), "station Station1");
        // Restarting from the checkpoint gives the station the same state it had when the riders
        // reached it.
        Assert.Equal(reached, Line(Show("click restartButton;click restartFromCheckPointButton;wait 0.5"), "station Station1"));
        Assert.DoesNotContain("RestartPopup", Show("click restartButton;click RestartPopup/closeButton;wait 0.5"));
        var start = Show("click restartButton;click restartFromStartButton;wait 0.5");
        Assert.Contains("riders waiting 20", Line(start, "station Start"));
    }

    [Theory]
    [InlineData(5, 0, "SpeedEffect on 20", 1.2)]
    [InlineData(8, 0, "riders 40, sliding 0, ExtraDudeEffect on 20", 0.6)]
    [InlineData(8, 1, "DudeShield on 20", 0.6)]
    [InlineData(8, 2, "SpeedEffect on 20", 1.2)]
    public void BoostersAreBoughtForFiveCoinsAndTakeEffect(int level, int draw, string effect, double gap)
    {
        // At level 5 the tutorial gives the price and forces speed, whatever the draw.
        Level(level, "long coin " + (level == 5 ? 0 : 5));
        var offer = Show();
        Assert.Contains("boosterPriceText: \"5\"", offer);
        // At level 5 the save starts with 0 coins, so these 5 come from the tutorial.
        Assert.Contains("totals: coins 5", offer);
        // A restart offers the booster again, but the tutorial gives no more coins.
        if (level == 5)
            Assert.Contains("totals: coins 5", Show("click BoosterPopup/closeButton;click pauseButton;click PausePopup/restartButton;wait 0.5"));
        // Draw fixes the random booster's pick: at level 8, draws 0, 1 and 2 give ExtraDudeEffect,
        // DudeShield and SpeedEffect.
        Draw(draw);
        var active = Show("click randomBoosterButton;wait 1.5");
        Assert.Contains(effect, Line(active, "riders"));
        // The 5 coins are all spent on the booster.
        Assert.Equal(0L, CurrencyManager.CoinNumber);
        // Riders leave 0.06 s apart, so they slide 0.06 x speed apart.
        var sliding = Points(Line(Show("press 2.5 1;move 7 1;move 14 -6;release;press 20 5;wait 0.4"), "riders"));
        // The two riders' positions are compared to one decimal place.
        Assert.Equal(gap, (sliding[1] - sliding[0]).magnitude, 1);
    }

    [Fact]
    public void CoinStoreShowsPacksRefusesUnpaidPurchasesAndCountsUpThePaidOnes()
    {
        Level(6);
        var store = Show("click randomBoosterButton;wait 0.5");
        // The store has no price text to show for a pack.
        Assert.Contains("[container/coinPack2Button] coinPack2AmountText: \"200\" coinPack2PriceText: \"\"", store);
        Run("click coinPack2Button;wait 0.1");
        Assert.Equal(0L, CurrencyManager.CoinNumber);
        try
        {
            StoreStandIn.Pays = true;
            // One second after the paid purchase the counter is still running, between 1 and 199.
            int counting = Number(Show("click coinPack2Button;wait 1"), "coinNumberText: \"(\\d+)\"");
            Assert.InRange(counting, 1, 199);
        }
        finally
        {
            StoreStandIn.Pays = false;
        }
        // Three seconds later it has reached the full 200.
        Assert.Equal("  coinNumberText: \"200\"", Line(Show("wait 3"), "  coinNumberText"));
    }

    [Fact]
    public void RateUsShowsOnLevelTenOnceASessionAndNeverAgainAfterRate()
    {
        Level(10);
        Assert.Contains("RateUsPopup:", Show());
        // After closing it, going back to level 10 in the same session shows no popup.
        Assert.DoesNotContain("RateUsPopup", Show("click RateUsPopup/closeButton;key Escape;click levelMenuButton;wait 0.5;click LevelMenuButton#10;wait 0.5"));
        Restart();
        Run("wait 2;click playButton;wait 0.5;click rateUsButton;wait 0.5");
        // After rating, a new session does not show the popup on level 10 either.
        Restart();
        Assert.DoesNotContain("RateUsPopup", Show("wait 2;click playButton;wait 0.5"));
    }

    [Fact]
    public void TutorialFingerDragsTheHookAndTheHintShowsUntilPlayLeavesTheStart()
    {
        Level(0);
        // The finger is still dragging when the level opens, and the hint stays hidden meanwhile.
        Assert.Matches("dragging.*hint hidden", Line(Show(), "tutorial finger"));
        var ready = Show("wait 3");
        // After 3 s the finger has left the hook at (12,-4), ready to send, and the hint shows.
        Assert.Contains("hook (12,-4) green (can send)", ready);
        Assert.Matches("done.*hint shown", Line(ready, "tutorial finger"));
        // Holding a press for 4 s sends the riders off the start, which hides the hint.
        Assert.Contains("hint hidden", Line(Show("press 5 5;wait 4;release"), "tutorial finger"));
        // A restart from the start makes the finger drag again.
        Assert.Contains("dragging", Line(Show("click restartButton;click restartFromStartButton;wait 0.5"), "tutorial finger"));
    }

    [Theory]
    [InlineData(1, "", 1)]
    [InlineData(1, "bool ads_removed True", 0)]
    [InlineData(0, "", 0)]
    public void InterstitialsAfterTheIntervalAndAnalyticsEventsAreLogged(int level, string saved, int ads)
    {
        Level(level, saved);
        Assert.Contains($"Firebase event: level_start level={level}", Log);
        Assert.DoesNotContain("Ad: interstitial", Log);
        // Restarts start the level again: one after the 30 s interval shows an ad (not on level 0
        // nor with ads removed), the next one too soon after it shows none.
        Run("wait 30;click restartButton;click restartFromStartButton;wait 0.5");
        Run("click restartButton;click restartFromStartButton;wait 0.5");
        Assert.Equal(ads, Regex.Matches(Log, "Ad: interstitial").Count);
        // Each interstitial shown is also logged as one analytics event with its level.
        Assert.Equal(ads, Regex.Matches(Log, $"Firebase event: interstitial_shown level={level}").Count);
        // A level completed after the interval shows one on Continue.
        if (level == 1 && ads == 1)
        {
            // Another 30 s passes before Continue, so the completed level shows the second ad.
            Run(Leg1, Send, Leg2, SendToEnd, "wait 30;click continueButton;wait 0.5");
            Assert.Equal(2, Regex.Matches(Log, "Ad: interstitial").Count);
        }
    }

    [Theory]
    [InlineData(1, "", "mountains")]
    [InlineData(1, "", "flagTransform")]
    [InlineData(3, "", "Saw")]
    [InlineData(0, "wait 0.5", "TutorialFinger")]
    [InlineData(2, "press 2.5 1;move 7 1;move 14 -6;release;press 20 5;wait 0.5", "expParticle")]
    [InlineData(1, Leg1 + ";" + Send + ";" + Leg2 + ";" + SendToEnd, "shine")]
    public void SceneComponentsDoTheirWorkWhereTheyArePlaced(int level, string commands, string name)
    {
        Level(level);
        if (commands != "")
            Run(commands);
        var go = Host.Find(name);
        switch (name)
        {
            case "mountains":
                // ParallaxLayer: authored at x 14, the camera at x 7, strength 0.5: half way to it.
                Assert.Equal(10.5f, go.transform.position.x, 3);
                break;
            case "flagTransform":
                var flag = go.GetComponent<SpriteRenderer>();
                var first = flag.sprite;
                Run("wait 0.1");
                // Within 0.1 s the flag has a different sprite, so it animates.
                Assert.NotEqual(first, flag.sprite);
                break;
            case "Saw":
                var line = go.GetComponent<LineRenderer>();
                var path = go.GetComponent<PathFollower>().wayPoints;
                // The saw's line draws exactly its waypoints, in order, each taken as a Vector3.
                Assert.Equal(path.Select(p => (Vector3)p), Enumerable.Range(0, line.positionCount).Select(line.GetPosition));
                break;
            case "TutorialFinger":
                var trail = go.GetComponent<LineRenderer>();
                // The finger's trail ends where the finger is, compared in x and y only.
                Assert.Equal((Vector2)go.transform.position, (Vector2)trail.GetPosition(trail.positionCount - 1));
                break;
            case "expParticle":
                Assert.True(go.GetComponent<AudioSource>().isPlaying);
                break;
            case "shine":
                // After completion the shine has turned away from z rotation 0.
                Assert.NotEqual(0f, go.transform.rotation.eulerAngles.z);
                break;
        }
    }

    [Fact]
    public void ToolkitCallsWorkWhenTheGameMakesThem()
    {
        // Events (lower orders first), a tracked delayed call, the update loop and extensions, on
        // a level's objects.
        Level(1);
        var host = Object.FindObjectOfType<LevelController>();
        var order = "";
        TestEvent.Register(() => order += "b", 5);
        // Registered later but with the lower order, "a" runs before "b" when the event fires.
        TestEvent.Register(() => order += "a", 0);
        var tracker = new CoroutineTracker(host);
        tracker.Start(DalCoroutines.CallDelayed(0.5f, () => order += "d"), () => order += "!");
        TestEvent.Fire();
        // The delayed call is still pending right after the event fires.
        Assert.True(tracker.Executing);
        Run("wait 0.6");
        // The delayed "d" ran after 0.5 s, and the completion "!" followed it.
        Assert.Equal("abd!", order);
        // A stopped routine is no longer tracked: its completion runs once, and never by itself.
        tracker.Start(DalCoroutines.CallDelayed(0.5f, () => order += "x"), () => order += "?");
        tracker.Stop(true);
        // The second Stop finds nothing tracked, so "?" is added only once.
        tracker.Stop(true);
        Run("wait 0.6");
        // "x" never runs: the stopped routine does not go on by itself.
        Assert.Equal(("abd!?", false), (order, tracker.Executing));
        var loop = new DalUpdateLoop();
        var member = new Counter();
        loop.Add(member);
        // A round waits 0.5 s in steps of 0.25: five updates, the last one ending it.
        for (int i = 0; i < 10; i++)
            loop.Update(0.25f);
        Assert.Equal(2, member.rounds);
        host.transform.position = new Vector3(0, 0, 5);
        // SetXY changes x and y and keeps z at 5.
        host.transform.SetXY(new Vector2(1, 2));
        Assert.Equal((new Vector3(1, 2, 5), 0.5f), (host.transform.position, Color.white.ChangeAlpha(0.5f).a));
    }

    /// <summary>
    /// Deriving from DalEvent with itself as the type argument gives the test its own event type to
    /// register on and fire.
    /// </summary>
    public class TestEvent : DalEvent<TestEvent> { }

    class Counter : DalUpdateLoop.IMember
    {
        public int rounds;

        /// <summary>
        /// The loop runs this again after each finish, so rounds counts the completed half-second
        /// waits.
        /// </summary>
        public System.Collections.IEnumerator Update(DalUpdateLoop loop)
        {
            yield return loop.WaitForSeconds(0.5f);
            rounds++;
        }
    }

    [Fact]
    public void DevWindowOpensOnTheTapSequenceAndAnswersAWrongPassword()
    {
        Start();
        Run("wait 2");
        // Taps only gives the dev-mode check a MonoBehaviour to run its coroutine on.
        new GameObject("DevTaps").AddComponent<Taps>().StartCoroutine(DevWindow.CheckDevMode());
        // Left and right taps in the top half of the screen: 0 1 0 0 1 1.
        foreach (var x in new[] { -3, 3, -3, -3, 3, 3 })
            Run($"press {x} 5;release");
        // Entering letmein as the password and then the command data gets only the wrong password
        // answer.
        Run("type commandField letmein;click sendButton;type commandField data;click sendButton");
        Assert.Equal("Wrong Password\n", Host.Find("outputText").GetComponent<Text>().text);
    }

    class Taps : MonoBehaviour { }
}
