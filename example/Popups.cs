/*
 * Register fills the eight static fields, each with the GameObject returned by a builder lambda
 * passed to EngineHost.BuildAsset. Each builder makes a popup component of one type with a
 * container c, creates named views under c or under a button, and returns the popup's GameObject.
 * Views reach the popup in one of two ways: by direct field assignment, or through Set with the
 * field's name. Views that nothing stores, such as a title or the rotating shine, exist only in
 * the hierarchy. The fields stay null until Register has run.
 */
using Pelnelin;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup prefabs a level names (LevelController's fields): each a canvas with its DalPopup and
/// its script, the views in a container, each named after the field that holds it.
/// </summary>
static class Popups
{
    public static GameObject GameOver, Pause, LevelComplete, Restart, RateUs, Booster, BoosterActive, CoinStore;

    public static void Register()
    {
        GameOver = EngineHost.BuildAsset(() =>
        {
            var popup = Build.Popup<GameOverPopup>("GameOverPopup", out var c);
            popup.backgroundImage = Build.Image("backgroundImage", c, Build.Art("background", 10, 19));
            // Black at alpha 0.7 tints the background art.
            popup.backgroundImage.color = new Color(0, 0, 0, 0.7f);
            // The title is not kept on the popup; its text is fixed here.
            Build.Text("titleText", c, "GAME OVER");
            popup.restartButton = Build.Button("restartButton", c);
            return popup.gameObject;
        });
        Pause = EngineHost.BuildAsset(() =>
        {
            var popup = Build.Popup<PausePopup>("PausePopup", out var c);
            // Set assigns by the field's name, so the string has to match the field exactly; being
            // a string, a mismatch is not caught by the compiler.
            popup.Set("levelNameText", Build.Text("levelNameText", c));
            popup.resumeButton = Build.Button("resumeButton", c);
            popup.restartButton = Build.Button("restartButton", c);
            popup.levelMenuButton = Build.Button("levelMenuButton", c);
            popup.mainMenuButton = Build.Button("mainMenuButton", c);
            return popup.gameObject;
        });
        LevelComplete = EngineHost.BuildAsset(() =>
        {
            var popup = Build.Popup<LevelCompletePopup>("LevelCompletePopup", out var c);
            var shine = Build.Image("shine", c, Build.Art("shine", 8, 8));
            // The shine gets a cycleDuration of 4 and the linear curve from (0,0) to (1,1), so
            // progress through each cycle is even, with no easing.
            var rotation = shine.gameObject.AddComponent<DalRotationEffect>();
            rotation.cycleDuration = 4;
            rotation.animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
            popup.levelNoText = Build.Text("levelNoText", c);
            popup.Set("coinText", Build.Text("coinText", c));
            popup.starImages = new Image[3];
            popup.starEndPositions = new RectTransform[3];
            // Three stars, starImage1 to starImage3, each with an end marker whose x is -200 +
            // 200·i: i = 0, 1, 2 puts them at x -200, 0 and 200, all at y 300.
            for (int i = 0; i < 3; i++)
            {
                popup.starImages[i] = Build.Image("starImage" + (i + 1), c, Build.Art("star"));
                popup.starEndPositions[i] = Build.Rect("starEndPosition" + (i + 1), c);
                popup.starEndPositions[i].anchoredPosition = new Vector2(-200 + 200 * i, 300);
            }
            // The coin is built with a null parent rather than under c, then stored as coinPrefab.
            var coin = Build.Image("coin", null, Build.Art("coin", 0.5f, 0.5f));
            // Set returns something Set can be called on again, so the prefab and its start and
            // end markers go in one statement.
            popup.Set("coinPrefab", coin.gameObject).Set("coinStartPos", Build.Rect("coinStartPos", c))
                .Set("coinEndPos", Build.Rect("coinEndPos", c));
            popup.continueButton = Build.Button("continueButton", c);
            popup.restartButton = Build.Button("restartButton", c);
            popup.mainMenuButton = Build.Button("mainMenuButton", c);
            popup.rewardedCoinButton = Build.Button("rewardedCoinButton", c);
            return popup.gameObject;
        });
        Restart = EngineHost.BuildAsset(() =>
        {
            var popup = Build.Popup<RestartPopup>("RestartPopup", out var c);
            popup.restartFromCheckPointButton = Build.Button("restartFromCheckPointButton", c);
            popup.restartFromStartButton = Build.Button("restartFromStartButton", c);
            popup.closeButton = Build.Button("closeButton", c);
            return popup.gameObject;
        });
        RateUs = EngineHost.BuildAsset(() =>
        {
            var popup = Build.Popup<RateUsPopup>("RateUsPopup", out var c);
            popup.rateUsButton = Build.Button("rateUsButton", c);
            // RateUs and CoinStore hand their close button to Closes, where Restart and Booster
            // assign a closeButton field.
            popup.Closes(Build.Button("closeButton", c));
            return popup.gameObject;
        });
        Booster = EngineHost.BuildAsset(() =>
        {
            var popup = Build.Popup<BoosterPopup>("BoosterPopup", out var c);
            popup.boosterPriceText = Build.Text("boosterPriceText", c);
            popup.randomBoosterButton = Build.Button("randomBoosterButton", c);
            popup.closeButton = Build.Button("closeButton", c);
            // The label is parented to the random-booster button, so the show command lists it
            // inside that button's brackets rather than on its own line.
            popup.Set("randomBoosterText", Build.Text("randomBoosterText", popup.randomBoosterButton.transform, "RANDOM BOOSTER"))
                .Set("tutorialHighlight", Image(Build.Image("tutorialHighlight", c, Build.Art("highlight", 3, 1))))
                .Set("tutorialFingerImage", Image(Build.Image("tutorialFingerImage", c, Build.Art("fingerUp"))))
                .Set("fingerUpSprite", Build.Art("fingerUp")).Set("fingerDownSprite", Build.Art("fingerDown"));
            return popup.gameObject;
        });
        BoosterActive = EngineHost.BuildAsset(() =>
        {
            var popup = Build.Popup<BoosterActivePopup>("BoosterActivePopup", out var c);
            popup.Set("boosterImage", Build.Image("boosterImage", c)).Set("boosterText", Build.Text("boosterText", c));
            return popup.gameObject;
        });
        CoinStore = EngineHost.BuildAsset(() =>
        {
            var popup = Build.Popup<CoinStorePopup>("CoinStorePopup", out var c);
            popup.coinNumberText = Build.Text("coinNumberText", c);
            popup.coinPack1Button = Build.Button("coinPack1Button", c);
            // Each pack's amount and price texts are children of its own button, so show prints
            // them on that button's line; packs 2 and 3 repeat the pattern.
            popup.coinPack1AmountText = Build.Text("coinPack1AmountText", popup.coinPack1Button.transform);
            popup.coinPack1PriceText = Build.Text("coinPack1PriceText", popup.coinPack1Button.transform);
            popup.coinPack2Button = Build.Button("coinPack2Button", c);
            popup.coinPack2AmountText = Build.Text("coinPack2AmountText", popup.coinPack2Button.transform);
            popup.coinPack2PriceText = Build.Text("coinPack2PriceText", popup.coinPack2Button.transform);
            popup.coinPack3Button = Build.Button("coinPack3Button", c);
            popup.coinPack3AmountText = Build.Text("coinPack3AmountText", popup.coinPack3Button.transform);
            popup.coinPack3PriceText = Build.Text("coinPack3PriceText", popup.coinPack3Button.transform);
            popup.Closes(Build.Button("closeButton", c));
            return popup.gameObject;
        });
    }

    // Hidden until the booster tutorial shows it.
    static Image Image(Image image)
    {
        // Deactivates and returns the same image, so it can wrap a Build.Image call inline.
        image.gameObject.SetActive(false);
        return image;
    }
}
