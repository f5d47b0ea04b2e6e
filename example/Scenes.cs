/*
 * Register builds the shared level-menu button prefab first, then registers a builder for each
 * scene by name. The menu scenes set up a camera, a canvas and their components with named views,
 * and each level scene hands its index to Levels.Make. The prefab field is assigned before the
 * LevelMenu builder that reads it is registered.
 */
using UnityEngine;

/// <summary>
/// The scenes of the build, in build order: Preload (the first scene), MainMenu, LevelMenu and one
/// scene a level, named as the LevelData entries name them ("Level0" to "Level10").
/// </summary>
static class Scenes
{
    /// <summary>
    /// Must match the name Preload is registered under below.
    /// </summary>
    public const string First = "Preload";

    static GameObject levelMenuButton;

    public static void Register()
    {
        levelMenuButton = EngineHost.BuildAsset(MakeLevelMenuButton);

        EngineHost.RegisterScene("Preload", () =>
        {
            // Camera at (0,0,-10) with orthographicSize 10.
            Camera(0, 0, 10);
            Build.Add<Preload>("Preload");
        });
        EngineHost.RegisterScene("MainMenu", () =>
        {
            Camera(0, 0, 10);
            var canvas = Build.Canvas("MainMenu");
            var menu = canvas.gameObject.AddComponent<MainMenu>();
            menu.coinText = Build.Text("coinText", canvas.transform);
            menu.starText = Build.Text("starText", canvas.transform);
            menu.playButton = Build.Button("playButton", canvas.transform);
            menu.levelMenuButton = Build.Button("levelMenuButton", canvas.transform);

            // SoundButton sits on a wrapper object holding the button, whose child is the icon;
            // the on and off sprites are stored beside them.
            var sound = Build.Add<SoundButton>("SoundButton", canvas.transform);
            sound.soundButton = Build.Button("soundButton", sound.transform);
            sound.soundButtonIcon = Build.Image("soundButtonIcon", sound.soundButton.transform);
            sound.soundOnSprite = Build.Art("soundOn");
            sound.soundOffSprite = Build.Art("soundOff");

            var music = Build.Add<MusicButton>("MusicButton", canvas.transform);
            music.musicButton = Build.Button("musicButton", music.transform);
            music.musicButtonIcon = Build.Image("musicButtonIcon", music.musicButton.transform);
            music.musicOnSprite = Build.Art("musicOn");
            music.musicOffSprite = Build.Art("musicOff");

            // RemoveAdsButton is added to the button itself and gets no fields set here.
            Build.Button("RemoveAdsButton", canvas.transform).gameObject.AddComponent<RemoveAdsButton>();
        });
        EngineHost.RegisterScene("LevelMenu", () =>
        {
            Camera(0, 0, 10);
            var canvas = Build.Canvas("LevelMenu");
            var menu = canvas.gameObject.AddComponent<LevelMenu>();
            menu.levelMenuButtonPrefab = levelMenuButton;
            menu.container = Build.Rect("container", canvas.transform);
            menu.backButton = Build.Button("backButton", canvas.transform);
        });
        for (int i = 0; i < Assets.LevelCount; i++)
        {
            // A per-iteration copy: if the lambdas captured i, the single variable of the for
            // loop, any run after the loop would see Assets.LevelCount.
            int levelNo = i;
            EngineHost.RegisterScene("Level" + i, () => Levels.Make(levelNo));
        }
    }

    /// <summary>
    /// The scene's main camera, orthographic, looking at x y.
    /// </summary>
    public static Camera Camera(float x, float y, float size)
    {
        var go = Build.Obj("Main Camera");
        // The MainCamera tag is what Camera.main finds, which show uses for its camera line; z is
        // fixed at -10 whatever x and y are.
        go.tag = "MainCamera";
        go.transform.position = new Vector3(x, y, -10);
        var cam = go.AddComponent<Camera>();
        cam.orthographicSize = size;
        return cam;
    }

    static GameObject MakeLevelMenuButton()
    {
        // Built with a null parent; the LevelMenu scene uses it as levelMenuButtonPrefab.
        var button = Build.Button("LevelMenuButton", null);
        var view = button.gameObject.AddComponent<LevelMenuButton>();
        view.button = button;
        view.Set("buttonIcon", Build.Image("buttonIcon", button.transform));
        // The stars star1 to star3 go to Set as one GameObject array.
        var stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
            stars[i] = Build.Image("star" + (i + 1), button.transform, Build.Art("star")).gameObject;
        view.Set("stars", stars)
            .Set("unlockedButtonImage", Build.Art("unlocked")).Set("lockedButtonImage", Build.Art("locked"))
            .Set("levelNoText", Build.Text("levelNoText", button.transform));
        return button.gameObject;
    }
}
