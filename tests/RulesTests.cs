/*
 * Checks the game's rules against a running game through the Play helpers, one rule per test with
 * its related cases as inline data. Most tests begin a fresh run with Start, Level or Scene, which
 * also resets the static state Play knows about. They then drive the game's objects directly or
 * through typed commands, and read back the screen, the save, or static values. Several tests use
 * both routes: for example, they kill riders in code and then check the printed screen.
 */
using System.Collections.Generic;
using System.Linq;
using Pelnelin;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The rules the jobs rest on, each with its related cases together.
/// </summary>
public class RulesTests
{
    [Theory]
    [InlineData(20, 3)]
    [InlineData(16, 3)]
    [InlineData(15, 2)]
    [InlineData(10, 2)]
    [InlineData(9, 1)]
    [InlineData(4, 1)]
    [InlineData(3, 0)]
    public void StarsFollowTheRidersLeftOnTheBar(int left, int stars)
    {
        // Level 1 starts 20 riders; 16, 10 and 4 riders keep 3, 2 and 1 stars.
        Level(1);
        var controller = Object.FindObjectOfType<DudeController>();
        // Riders are killed from the head of the list until only the given number is left, so with
        // 15 left, five are killed.
        while (controller.dudes.Count > left)
            controller.KillDude(controller.dudes.First.Value, Vector2.up);
        // Only the 3-rider case falls below every threshold, so it alone ends the level with the
        // game-over popup.
        Assert.Equal(stars == 0, Show("wait 0.1").Contains("GameOverPopup"));
        var bar = Host.Find("starBar").GetComponent<Image>();
        var icons = new[] { "star1", "star2", "star3" }.Select(s => Host.Find("starBar/" + s).GetComponent<Image>()).ToList();
        // The bar fills by riders left out of the 20 started; for example, 15 left gives 0.75.
        Assert.Equal(left / 20f, bar.fillAmount);
        Assert.Equal(stars, icons.Count(i => i.sprite.name == "starActive"));
        // Each star sits at its threshold's share of the 600 wide bar, centred (icons 40 wide).
        Assert.Equal(new[] { 100f, 280f, 460f }, icons.Select(i => i.rectTransform.anchoredPosition.x));
    }

    [Fact]
    public void AShieldTakesOneHitForItsRider()
    {
        // Draw(1) seeds the random numbers so the booster button's draw of one of three gives
        // index 1, which this test expects to be the shield.
        Level(8, "long coin 5");
        Draw(1);
        Run("click randomBoosterButton;wait 1.5");
        var riders = Object.FindObjectOfType<DudeController>();
        var rider = riders.dudes.First.Value;
        // The first hit is taken by the shield, so the rider lives; after a short wait the shield
        // object is gone and the next hit kills.
        riders.KillDude(rider, Vector2.up);
        Assert.False(rider.killed);
        Run("wait 0.2");
        Assert.True(rider.shield == null);
        riders.KillDude(rider, Vector2.up);
        Assert.True(rider.killed);
    }

    [Fact]
    public void LevelDataManagerAddsOnlyStarGainsAndFillsGapsWithZeros()
    {
        Start();
        var zipLine = LevelListData.Type.ZipLine;
        // Finishing level 2 with 2 stars saves zeros for levels 0 and 1 to fill the gap.
        LevelDataManager.LevelComplete(zipLine, 2, 2);
        string Saved() => string.Join(",", DalDataManager.GetIntList("0")) + " total " + CurrencyManager.StarNumber;
        Assert.Equal("0,0,2 total 2", Saved());
        // Raising level 2 to 3 stars adds 1 to the total, the later 1-star run of it changes
        // nothing, and level 0's first star adds 1: 2 + 1 + 1 = 4.
        LevelDataManager.LevelComplete(zipLine, 2, 3);
        LevelDataManager.LevelComplete(zipLine, 2, 1);
        LevelDataManager.LevelComplete(zipLine, 0, 1);
        Assert.Equal("1,0,3 total 4", Saved());
        // The last unlocked level is one past the highest finished, and an unplayed level reads as
        // 0 stars.
        Assert.Equal((3, 3, 0), (LevelDataManager.GetLastUnlockedLevelNo(zipLine), LevelDataManager.GetStarNumber(zipLine, 2), LevelDataManager.GetStarNumber(zipLine, 5)));
    }

    [Fact]
    public void CoinSystemBanksCoinsAtAStationAndReturnsTheOthersOnRestart()
    {
        Level(1);
        var coins = new CoinSystem();
        coins.Init();
        var all = Object.FindObjectsOfType<Coin>();
        all[0].picked = true;
        // A coin marked picked is only counted and hidden after a Step; the checkpoint then banks
        // the first coin.
        coins.Step(0.02f);
        coins.CheckPointReached();
        all[1].picked = true;
        coins.Step(0.02f);
        Assert.Equal((2, true, true), (coins.NumberOfCollectedCoins, all[0].IsHidden, all[1].IsHidden));
        // A station restart gives back what was picked since the station; the banked coin stays.
        coins.ResetToCheckpoint();
        Assert.Equal((1, true, false, false), (coins.NumberOfCollectedCoins, all[0].IsHidden, all[1].IsHidden, all[1].picked));
        // A restart from the start gives back every coin.
        coins.Reset();
        Assert.Equal((0, false), (coins.NumberOfCollectedCoins, all[0].IsHidden));
    }

    /// <summary>
    /// World points are (1,1), (3,1) and (3,3). Reversed Loop: it takes the closing diagonal of
    /// 2.83 to (3,3), then 2 down to (3,1), then the remaining 0.17 left, which gives (2.83,1).
    /// Forward Loop: it runs 4 along the path, then 1 along the diagonal back, which gives
    /// (2.29,2.29).
    /// </summary>
    [Theory]
    [InlineData(PathFollower.MovementType.OneTime, false, "(3,3)", true)]
    [InlineData(PathFollower.MovementType.OneTime, true, "(1,1)", true)]
    [InlineData(PathFollower.MovementType.Patrol, false, "(3,2)", false)]
    [InlineData(PathFollower.MovementType.Loop, false, "(2.29,2.29)", false)]
    [InlineData(PathFollower.MovementType.Loop, true, "(2.83,1)", false)]
    public void PathFollowersGoOnceBackAndForthOrRound(PathFollower.MovementType type, bool reverse, string at, bool completed)
    {
        // Points (0,0) (2,0) (2,2), local to an object at (1,1); 5 units of travel at speed 1.
        Scene(() =>
        {
            var follower = new GameObject("Follower").AddComponent<PathFollower>();
            follower.transform.position = new Vector3(1, 1);
            follower.wayPoints = new[] { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2) };
            follower.movementType = type;
            follower.reverse = reverse;
            follower.speed = 1;
        });
        var system = new PathFollowerSystem();
        system.Init();
        // One step of 5 seconds at speed 1 moves each follower 5 units.
        system.Step(5);
        var moved = Object.FindObjectOfType<PathFollower>();
        Assert.Equal((at, completed), (P(moved.transform.position), moved.completed));
    }

    [Fact]
    public void ALoopOfOnePointKeepsItsFollowerThere()
    {
        Scene(() =>
        {
            var follower = new GameObject("Follower").AddComponent<PathFollower>();
            follower.transform.position = new Vector3(1, 1);
            follower.wayPoints = new[] { Vector2.zero };
            follower.movementType = PathFollower.MovementType.Loop;
            follower.speed = 1;
        });
        var system = new PathFollowerSystem();
        system.Init();
        // A path of no length must still end the step.
        Assert.True(System.Threading.Tasks.Task.Run(() => system.Step(1)).Wait(5000));
        // A single-point loop leaves the follower on its only point, the object's own position.
        Assert.Equal("(1,1)", P(Object.FindObjectOfType<PathFollower>().transform.position));
    }

    [Fact]
    public void DalStateMachineTakesOnlyItsTransitionsAndReportsThem()
    {
        // The current state is set before any state is added.
        var machine = new DalStateMachine<string, string> { currentState = "idle" };
        machine.AddState("idle");
        machine.AddState("run");
        var seen = "";
        machine.AddTransition("idle", "run", "go", (from, to) => seen += from + ">" + to);
        machine.AddTransition("run", "idle", "stop");
        // Idle has no transition on "stop", so the action is refused and the state stays.
        Assert.False(machine.Action("stop"));
        Assert.Equal("idle", machine.currentState);
        Assert.True(machine.Action("go"));
        Assert.True(machine.Action("stop"));
        // Only the "go" transition has a callback, and it receives the from and to states.
        Assert.Equal(("idle", "idle>run"), (machine.currentState, seen));
    }

    [Fact]
    public void EasingAndInterpolationMapTimeToProgress()
    {
        var t = new[] { 0f, 0.25f, 0.5f, 1f };
        Assert.Equal(new[] { 0f, 0.0625f, 0.25f, 1f }, t.Select(DalEasing.SmoothStart2));
        // SmoothStop2 mirrors the squared curve: at 0.25 it gives 1 - 0.75² = 0.4375.
        Assert.Equal(new[] { 0f, 0.4375f, 0.75f, 1f }, t.Select(DalEasing.SmoothStop2));
        Assert.Equal(t.Select(x => 3 * x * x - 2 * x * x * x), t.Select(DalEasing.SmoothStart2Stop2));
        var inter = new DalInterpolation(2, 4, DalEasing.SmoothStart2);
        // At 0.25 the eased value is 0.0625, so 2 + 2 × 0.0625 = 2.125. On the way back at 1.25 it
        // is mirrored: 2 + 2 × (1 - 0.0625) = 3.875.
        Assert.Equal(new[] { 2.125f, 3.875f, 2.125f, 3.875f }, new[] { inter.Interpolate(0.25f), inter.InterpolatePingPong(1.25f), inter.InterpolatePingPong(0.25f, 2), inter.InterpolatePingPong(0.25f, 3) });
        Assert.Equal(new Vector2(2.125f, -2.125f), new DalInterpolationV2(new Vector2(2, -2), new Vector2(4, -4), DalEasing.SmoothStart2).Interpolate(0.25f));
        Assert.Equal(new Vector3(2.125f, 0, 1), new DalInterpolationV3(new Vector3(2, 0, 1), new Vector3(4, 0, 1), DalEasing.SmoothStart2).Interpolate(0.25f));
    }

    [Fact]
    public void RateUsAsksOnLevelsTenThirtyAndSeventyOnceEachAndNeverAfterRate()
    {
        Start();
        bool Asks(int levelNo)
        {
            var level = ScriptableObject.CreateInstance<LevelData>();
            level.order = levelNo;
            // Loading a mission with the given order is what ShowRateUs compares against.
            CustomSceneManager.LoadMission(level);
            return RateUsPopup.ShowRateUs();
        }
        // Level 10 asks once and not again on a second load, and 70 likewise.
        Assert.Equal(new[] { false, true, false, true, true, false }, new[] { 9, 10, 10, 30, 70, 70 }.Select(Asks));
        // Once the player has rated, even a level never asked on is refused.
        RateUsPopup.Clicked = true;
        Assert.False(Asks(30));
    }

    [Fact]
    public void RandomRiderTypesNeverRepeatTwiceInARow()
    {
        Start();
        var types = Enumerable.Range(0, 300).Select(_ => DudeTypeList.RandomType()).ToList();
        // NotSame compares references, so two consecutive draws may never return the same type
        // object.
        Assert.All(types.Zip(types.Skip(1)), pair => Assert.NotSame(pair.First, pair.Second));
        // All 12 types appear at least once in the 300 draws.
        Assert.Equal(12, types.Distinct().Count());
    }

    [Fact]
    public void DevWindowTapSequenceStartsOverAfterAWrongOrLowTap()
    {
        Start();
        Run("wait 2");
        // CheckDevMode is a coroutine, so it runs on an empty MonoBehaviour made only to host it.
        new GameObject("DevTaps").AddComponent<Taps>().StartCoroutine(DevWindow.CheckDevMode());
        void Tap(params int[] xs)
        {
            foreach (var x in xs)
                Run($"press {x} {(x == 0 ? -5 : 5)};release");
        }
        // Left -3, right 3, a low tap 0 (bottom half); the sequence is left right left left right right.
        Tap(-3, 3, 3, -3, 3, -3, -3, 3);
        // The sixth tap here is low, so the sequence starts over and no window opens.
        Tap(-3, 3, -3, -3, 3, 0);
        Assert.Null(Host.Find("DevWindow"));
        Tap(-3, 3, -3, -3, 3, 3);
        Assert.NotNull(Host.Find("DevWindow"));
    }

    class Taps : MonoBehaviour { }

    [Theory]
    [InlineData("remove_ads", 0, true)]
    [InlineData("coin_pack_1", 100, false)]
    [InlineData("coin_pack_2", 200, false)]
    [InlineData("coin_pack_3", 500, false)]
    public void TheStoreRefusesUnpaidPurchasesAndGrantsPaidOnes(string product, long coins, bool adsRemoved)
    {
        Start();
        Run("wait 2");
        var store = UnitySingleton<IAPManager>.Instance;
        var granted = new List<string>();
        IAPManager.ProductPurchased += granted.Add;
        try
        {
            store.BuyProduct(product);
            Assert.Equal((0L, false, 0), (CurrencyManager.CoinNumber, AdmobSDKManager.AdsRemoved, granted.Count));
            Assert.Contains($"Purchase of {product} failed: PaymentDeclined", Log);
            StoreStandIn.Pays = true;
            store.BuyProduct(product);
        }
        finally
        {
            StoreStandIn.Pays = false;
            IAPManager.ProductPurchased -= granted.Add;
        }
        // The save is reloaded before the check, so the granted coins and ad removal must survive
        // a load.
        DalDataManager.Load();
        Assert.Equal((coins, adsRemoved, product), (CurrencyManager.CoinNumber, AdmobSDKManager.AdsRemoved, granted.Single()));
    }
}
