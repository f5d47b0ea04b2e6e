using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The project's settings and its Resources folder: the layer table and the prefabs and data that
/// the scripts load by name, plus the prefabs the scenes share (riders and their effects).
/// </summary>
static class Assets
{
    /// <summary>
    /// The level data and the level scenes are both made from this count, so their names run
    /// "Level0" to "Level10" and match each other.
    /// </summary>
    public const int LevelCount = 11;

    public static GameObject Dude, StandingDude;

    /// <summary>
    /// Layers the scripts name, and one for a rider's detachable body, outside every mask.
    /// </summary>
    public static void Layers()
    {
        // Layers 0 and 5 keep the names Unity gives them; 8 to 10 are the project's own.
        EngineHost.SetLayer(0, "Default");
        EngineHost.SetLayer(5, "UI");
        EngineHost.SetLayer(8, "Dude");
        EngineHost.SetLayer(9, "Shape2D");
        EngineHost.SetLayer(10, "DudePart");
    }

    public static void Register()
    {
        Dude = EngineHost.BuildAsset(MakeDude);
        StandingDude = EngineHost.BuildAsset(() =>
        {
            var view = Build.Add<StandingDudeView>("StandingDudeView");
            view.Set("dudeSpriteRenderer", Build.Sprite("dudeSpriteRenderer", view.transform, 0, 0, 0.4f, 0.8f));
            return view.gameObject;
        });

        Resource("CustomSceneManager", () => Build.Add<CustomSceneManager>("CustomSceneManager").gameObject);
        Resource("LoadingPopup", () =>
        {
            var canvas = Build.Canvas("LoadingPopup");
            Build.Text("loadingText", canvas.transform, "LOADING");
            return canvas.gameObject.AddComponent<LoadingPopup>().gameObject;
        });
        Resource("SoundManager", () =>
        {
            var sound = Build.Add<SoundManager>("SoundManager");
            sound.backgroundAudioSource = Build.Audio("backgroundAudioSource", sound.transform);
            sound.backgroundAudioSource.clip = Build.Clip("music");
            sound.levelSoundEffectAudioSource = Build.Audio("levelSoundEffectAudioSource", sound.transform);
            sound.levelCompleteClip = Build.Clip("levelComplete");
            sound.levelFailedClip = Build.Clip("levelFailed");
            return sound.gameObject;
        });
        Resource("LevelDataManager", () =>
        {
            var levels = new List<LevelData>();
            for (int i = 0; i < LevelCount; i++)
            {
                // The scene name must equal the one Scenes registers for the same index i.
                var level = ScriptableObject.CreateInstance<LevelData>().Set("sceneName", "Level" + i);
                level.name = "Level" + i;
                levels.Add(level);
            }
            // A single list, of type ZipLine, holds every level in index order.
            var list = ScriptableObject.CreateInstance<LevelListData>().Set("type", LevelListData.Type.ZipLine).Set("levels", levels);
            return Build.Add<LevelDataManager>("LevelDataManager").Set("levelListDatas", new[] { list }).gameObject;
        });
        Resource("ArrowPool", () =>
        {
            var arrow = Build.Add<Arrow>("Arrow");
            // Arrows test only the Dude and Shape2D layers; a body on DudePart is never in the
            // mask.
            arrow.mask = Build.Mask("Dude", "Shape2D");
            // The dust effect starts hidden.
            arrow.dustParticle = Build.Obj("dustParticle", arrow.transform).Inactive();
            arrow.arrowSpriteRenderer = Build.Sprite("arrowSpriteRenderer", arrow.transform, 0, 0, 0.1f, 0.6f);
            return Build.Add<ArrowPool>("ArrowPool").Set("arrowPrefab", arrow.gameObject).gameObject;
        });
        Resource("DudeTypeList", () =>
        {
            // Twelve types: indices 0 to 5 are Female1 to Female6 and 6 to 11 are Male1 to Male6,
            // so i = 6 gives "Male1".
            var types = new DudeType[12];
            for (int i = 0; i < types.Length; i++)
            {
                var type = ScriptableObject.CreateInstance<DudeType>();
                type.name = (i < 6 ? "Female" + (i + 1) : "Male" + (i - 5));
                // Hues are spread evenly as i / 12, so i = 3 gives 0.25, at full saturation and
                // value 0.8.
                type.dudeColor = Color.HSVToRGB(i / 12f, 1f, 0.8f);
                // Art is looked up by type name plus mode, such as "Female1Sliding"; every type
                // shares the same two death clips.
                type.dudeSlidingModeSprite = Build.Art(type.name + "Sliding", 0.4f, 0.8f);
                type.dudeWaitingModeSprite = Build.Art(type.name + "Waiting", 0.4f, 0.8f);
                type.deathSounds = new[] { Build.Clip("death1"), Build.Clip("death2") };
                types[i] = type;
            }
            var list = Build.Add<DudeTypeList>("DudeTypeList");
            list.values = types;
            return list.gameObject;
        });
        Resource("BoosterTypeList", () =>
        {
            var extra = Build.Add<ExtraDudeEffect>("ExtraDudeEffect");
            extra.Set("dudeSpriteRenderer", Build.Sprite("dudeSpriteRenderer", extra.transform, 0, 0, 0.4f, 0.8f));
            var shield = Build.Add<DudeShield>("DudeShield");
            Build.Sprite("shieldSprite", shield.transform, 0, 0, 0.8f, 1f);
            var speed = Build.Obj("SpeedEffect");
            Build.Add<ParticleSystem>("speedParticle", speed.transform);
            var list = Build.Add<BoosterTypeList>("BoosterTypeList");
            // The list's values keep this order: Extra Dude, Shield, Speed.
            list.values = new[]
            {
                Booster("Extra Dude", extra.gameObject), Booster("Shield", shield.gameObject), Booster("Speed", speed)
            };
            return list.gameObject;
        });
        Resource("DevWindow", () =>
        {
            var canvas = Build.Canvas("DevWindow", 10);
            var dev = canvas.gameObject.AddComponent<DevWindow>();
            // The command field is 800 by 80.
            dev.commandField = Build.UI("commandField", canvas.transform, 800, 80).AddComponent<InputField>();
            dev.outputText = Build.Text("outputText", canvas.transform);
            dev.sendButton = Build.Button("sendButton", canvas.transform);
            dev.clearButton = Build.Button("clearButton", canvas.transform);
            dev.closeButton = Build.Button("closeButton", canvas.transform);
            return dev.gameObject;
        });
    }

    /// <summary>
    /// The name is the key scripts load the prefab by, so it must equal their string exactly.
    /// </summary>
    static void Resource(string name, Func<GameObject> build)
    {
        EngineHost.RegisterResource(name, EngineHost.BuildAsset(build));
    }

    /// <summary>
    /// Asset name and display name are the same string, and the card art is that name plus "Card"
    /// at 2 by 3, such as "ShieldCard".
    /// </summary>
    static BoosterType Booster(string displayName, GameObject effect)
    {
        var type = ScriptableObject.CreateInstance<BoosterType>();
        type.name = displayName;
        type.displayName = displayName;
        type.cardSprite = Build.Art(displayName + "Card", 2, 3);
        type.dudeEffectPrefab = effect;
        return type;
    }

    /// <summary>
    /// A rider: its collider and kinematic body on the Dude layer, the holder it slides on, and the
    /// body that detaches and flies off when it is killed.
    /// </summary>
    static GameObject MakeDude()
    {
        var go = Build.Obj("Dude").Layer("Dude");
        go.Box(0.4f, 0.6f, false, 0, -0.2f);
        go.AddComponent<Rigidbody2D>();
        var dude = go.AddComponent<Dude>();
        dude.view = go.AddComponent<DudeView>();
        dude.pathFollower = go.AddComponent<DudePathFollower>();

        var holder = Build.Sprite("holderSpriteRenderer", go.transform, 0, 0.1f, 0.3f, 0.2f);
        var part = Build.Add<DudeDetachablePart>("dudeDetachablePart", go.transform);
        // Only the detachable body moves to DudePart, so when it comes off it is outside every
        // mask that finds riders on Dude.
        part.gameObject.Layer("DudePart");
        // This one renderer is handed to both the detachable part and the view below.
        var body = Build.Sprite("dudeSpriteRenderer", part.transform, 0, -0.3f, 0.4f, 0.8f);
        part.Set("audioSource", Build.Audio("audioSource", part.transform)).Set("dudeSpriteRenderer", body)
            .Set("bloodParticle", Build.Add<ParticleSystem>("bloodParticle", part.transform));
        // The blood effect starts hidden.
        part.transform.Child("bloodParticle").gameObject.SetActive(false);
        dude.dudeDetachablePart = part;
        dude.view.Set("dudeSpriteRender", body).Set("holderSpriteRenderer", holder);
        return go;
    }
}
