using Pelnelin;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level scenes. Each has the level's machinery (camera, player and rope, riders, UI, the
/// LevelController last so that it wakes after the objects it finds) and one of four layouts:
/// level 0 is the tutorial; levels 1, 4, 7, 10 share layout A, 2, 5, 8 layout B, 3, 6, 9 layout C.
/// Every layout has a Start station at (0, 0), a middle station and an End station further right
/// and lower. A station's hook rests 2.5 right and 1 above the station; its cabin is 3 x 3 around
/// the station, so the hook must be dragged to within 1.5 of the next station's position.
/// </summary>
static class Levels
{
    /// <summary>
    /// The hook's colours for the rope states (Player's serialized colours); show names them back.
    /// </summary>
    public static readonly Color CanMove = new Color(1f, 0.3f, 0.3f), CanSend = new Color(0.3f, 1f, 0.3f), Stopped = new Color(0.5f, 0.5f, 0.5f);

    public static void Make(int levelNo)
    {
        var cam = Scenes.Camera(7, -3, 16);
        cam.gameObject.AddComponent<MissionCamera>().cam = cam;

        var core = Build.Add<LevelCore>("LevelCore");
        core.nDudeInit = 20;
        core.nDude3Star = 16;
        core.nDude2Star = 10;
        core.nDude1Star = 4;

        var playerController = Build.Add<PlayerController>("PlayerController");
        var dudes = Build.Add<DudeController>("DudeController").Set("dudePrefab", Assets.Dude);
        dudes.dudeContainer = Build.Obj("dudeContainer").transform;
        dudes.dudeMask = Build.Mask("Dude");

        Player();
        GameUI();

        if (levelNo == 0)
            Tutorial();
        else if (levelNo % 3 == 1)
            LayoutA();
        else if (levelNo % 3 == 2)
            LayoutB();
        else
            LayoutC();

        var controller = Build.Add<LevelController>("LevelController");
        controller.playerController = playerController;
        controller.gameOverPopupPrefab = Popups.GameOver;
        controller.pausePopupPrefab = Popups.Pause;
        controller.missionCompletePopupPrefab = Popups.LevelComplete;
        controller.restartPopupPrefab = Popups.Restart;
        controller.rateUsPopupPrefab = Popups.RateUs;
        controller.boosterPopupPrefab = Popups.Booster;
        controller.boosterActivePopupPrefab = Popups.BoosterActive;
        controller.coinStorePopupPrefab = Popups.CoinStore;
    }

    /// <summary>
    /// Tutorial: no obstacle; the demo finger drags the hook from the start into the middle station.
    /// </summary>
    static void Tutorial()
    {
        Station("Start", CheckPoint.Type.Start, 0, 0, 12, -4);
        Station("Station1", CheckPoint.Type.CheckPoint, 12, -4, 24, -8);
        Station("End", CheckPoint.Type.End, 24, -8, 24, -8);
        Coin(6.5f, -1.5f);
        Coin(18.5f, -5.5f);

        var canvas = Build.Canvas("TutorialCanvas");
        var hint = Build.UI("tapAndHold", canvas.transform).AddComponent<TapToPull>();
        hint.Set("handImage", Build.Image("handImage", hint.transform, Build.Art("handUp")))
            .Set("handUpSprite", Build.Art("handUp")).Set("handDownSprite", Build.Art("handDown"));

        var finger = Build.Obj("TutorialFinger");
        Build.Sprite("fingerSprite", finger.transform, 0, 0, 0.6f, 0.6f);
        var path = finger.AddComponent<PathFollower>();
        path.wayPoints = new[] { new Vector2(2.5f, 1), new Vector2(12, -4) };
        path.movementType = PathFollower.MovementType.OneTime;
        path.speed = 5;
        finger.AddComponent<LineRenderer>();
        finger.AddComponent<PathRendererDynamic>().pathFollower = path;
        finger.AddComponent<TutorialFinger>().tapAndHold = hint.gameObject;
    }

    /// <summary>
    /// A: a block between Start and Station1 (drag over it; the rope wraps its top-right corner),
    /// an arrow shooter under the rope, then a periodic fence and an extra-rider power-up.
    /// </summary>
    static void LayoutA()
    {
        Station("Start", CheckPoint.Type.Start, 0, 0, 14, -6);
        Station("Station1", CheckPoint.Type.CheckPoint, 14, -6, 28, -12);
        var end = Station("End", CheckPoint.Type.End, 28, -12, 28, -12);
        var flag = end.transform.Child("flagTransform").gameObject.AddComponent<DalSpriteAnimation>();
        flag.sprites = new[] { Build.Art("flag1", 0.8f, 0.5f), Build.Art("flag2", 0.8f, 0.5f), Build.Art("flag3", 0.8f, 0.5f) };

        Shape("Block", 7, -2, Box(2, 4));
        Coin(4.5f, 0.5f);
        ArrowShooter(11, -7.5f);
        Coin(17, -6.1f);
        Fence("PeriodicFence", 20, -6.5f, 20, -9, true);
        PowerUp(24, -9.85f);

        var parallax = Build.Add<ParallaxLayer>("ParallaxLayer");
        parallax.strength = 0.5f;
        parallax.transforms = new[]
        {
            Build.Sprite("mountains", parallax.transform, 14, -16, 40, 8).transform, Build.Sprite("clouds", parallax.transform, 14, 6, 40, 4).transform
        };
    }

    /// <summary>
    /// B: a rock between Start and Station1 (drag over its top; the rope wraps it), a mine and a
    /// land mine on the rope, a sweeping laser under the rock that reaches the rope at one end of
    /// its sweep, and a steady fence under the rock for ropes led below it.
    /// </summary>
    static void LayoutB()
    {
        Station("Start", CheckPoint.Type.Start, 0, 0, 14, -6);
        Station("Station1", CheckPoint.Type.CheckPoint, 14, -6, 28, -12);
        Station("End", CheckPoint.Type.End, 28, -12, 28, -12);

        Shape("Rock", 7, -3, new Vector2(-2, -2), new Vector2(2, -2), new Vector2(0, 2));
        Coin(2.5f, 0.5f);

        var mine = Build.Add<Mine>("Mine", null, 4, 0);
        mine.gameObject.Box(0.5f, 0.5f, true);
        mine.radius = 1.5f;
        mine.mineSpriteRenderer = Build.Sprite("mineSpriteRenderer", mine.transform, 0, 0, 0.5f, 0.5f);
        mine.expParticle = Build.Obj("expParticle", mine.transform).Inactive();
        mine.expParticle.AddComponent<AudioSource>().clip = Build.Clip("explosion");
        mine.expParticle.AddComponent<PlayOnEnable>();

        var landMine = Build.Add<LandMine>("LandMine", null, 10.5f, -3.47f);
        landMine.boxCollider2D = landMine.gameObject.Box(0.6f, 0.3f, true);
        landMine.mineSpriteRenderer = Build.Sprite("mineSpriteRenderer", landMine.transform, 0, 0, 0.6f, 0.3f);
        landMine.mineIdleColor = Color.gray;
        landMine.mineActiveColor = Color.red;
        landMine.detonateDuration = 0.5f;
        landMine.expParticle = Build.Obj("expParticle", landMine.transform).Inactive();

        var rotator = Build.Add<Rotator>("Rotator", null, 7, -9.5f);
        rotator.periodic = true;
        rotator.periodAngleOffset = -7;
        rotator.periodMaxRadius = 20;
        rotator.periodDuration = 1.5f;
        rotator.easeFunction = DalEasing.Ease.SmoothStart2Stop2;
        var laser = Build.Add<Laser>("Laser", rotator.transform);
        Build.Sprite("laserSprite", laser.transform, 0, 0, 0.6f, 0.8f);
        laser.mask = Build.Mask("Dude", "Shape2D");
        laser.laserStartPoint = Build.Obj("laserStartPoint", laser.transform, 0, 0.4f).transform;
        laser.lineRenderer = Build.Line("lineRenderer", laser.transform);
        laser.lineRenderer.positionCount = 2;
        laser.parSystem = Build.Add<ParticleSystem>("parSystem", laser.transform);

        Fence("SteadyFence", 6, -4.9f, 6, -7.5f, false);
        Coin(20, -7.7f);
    }

    /// <summary>
    /// C: a platform between Start and Station1 with spikes on top (drag under it; the rope wraps its
    /// bottom-left corner), a saw patrolling up and down across the rope on a drawn path, and a spike
    /// pit under the rope to the End for a hook led into the bottom of the End's cabin.
    /// </summary>
    static void LayoutC()
    {
        Station("Start", CheckPoint.Type.Start, 0, 0, 14, -6);
        Station("Station1", CheckPoint.Type.CheckPoint, 14, -6, 28, -12);
        Station("End", CheckPoint.Type.End, 28, -12, 28, -12);

        Shape("Platform", 7, -1, Box(4, 2));
        Killer("Spikes", 7, 0.25f, 4, 0.5f);
        Coin(3, -0.5f);

        var saw = Killer("Saw", 10, -4.5f, 0.6f, 0.6f);
        var path = saw.gameObject.AddComponent<PathFollower>();
        path.wayPoints = new[] { new Vector2(0, 3), new Vector2(0, -3) };
        path.movementType = PathFollower.MovementType.Patrol;
        path.speed = 8;
        saw.gameObject.AddComponent<LineRenderer>();
        saw.gameObject.AddComponent<PathRenderer>();

        Coin(12, -5.1f);
        Coin(22, -8.8f);
        Killer("SpikePit", 24, -11.3f, 1, 0.6f);
    }

    static DudeKiller Killer(string name, float x, float y, float w, float h)
    {
        var killer = Build.Add<DudeKiller>(name, null, x, y);
        killer.gameObject.Box(w, h, true);
        Build.Sprite("killerSprite", killer.transform, 0, 0, w, h);
        return killer;
    }

    // The level's machinery.

    static void Player()
    {
        var player = Build.Add<Player>("Player");
        player.rope = Build.Add<Rope>("rope", player.transform);
        player.rope.lineRenderer = player.rope.gameObject.AddComponent<LineRenderer>();
        player.rope.ropeWidth = 0.1f;
        player.hookTransform = Build.Obj("hookTransform", player.transform).transform;
        player.shapeMask = Build.Mask("Shape2D");
        player.Set("hookSpriteRenderer", Build.Sprite("hookSpriteRenderer", player.hookTransform, 0, 0, 0.4f, 0.4f))
            .Set("ropeCanMoveColor", CanMove).Set("ropeCanMoveAndSendColor", CanSend).Set("ropeStoppedColor", Stopped);
    }

    static void GameUI()
    {
        var canvas = Build.Canvas("GameUIController");
        var ui = canvas.gameObject.AddComponent<GameUIController>();
        ui.pauseButton = Build.Button("pauseButton", canvas.transform);
        ui.restartButton = Build.Button("restartButton", canvas.transform);
        var bar = Build.Image("starBar", canvas.transform, Build.Art("starBar", 6, 0.4f), 600, 40);
        var stars = new Image[3];
        for (int i = 0; i < 3; i++)
            stars[i] = Build.Image("star" + (i + 1), bar.transform, null, 40, 40);
        ui.Set("stars", stars).Set("starBar", bar)
            .Set("activeStarSprite", Build.Art("starActive")).Set("inActiveStarSprite", Build.Art("starInactive"));
    }

    /// <summary>
    /// A station at x y; its camera bounds frame it and the station after it (nx ny).
    /// </summary>
    static CheckPoint Station(string name, CheckPoint.Type type, float x, float y, float nx, float ny)
    {
        var cp = Build.Add<CheckPoint>(name, null, x, y);
        cp.type = type;
        var t = cp.transform;
        float minX = Mathf.Min(x, nx) - 4, minY = Mathf.Min(y, ny) - 4;
        float maxX = Mathf.Max(x, nx) + 4, maxY = Mathf.Max(y, ny) + 4;
        cp.Set("bounds", new Rect(minX - x, minY - y, maxX - minX, maxY - minY))
            .Set("cabinSpriteRenderer", Build.Sprite("cabinSpriteRenderer", t, 0, 0, 3, 3))
            .Set("ropeAnchorPos", Build.Obj("ropeAnchorPos", t, 1, 1).transform)
            .Set("ropeHookPos", Build.Obj("ropeHookPos", t, 2.5f, 1).transform)
            .Set("flagTransform", Build.Sprite("flagTransform", t, 0, 2.5f, 0.8f, 0.5f).transform)
            .Set("audioSource", Build.Audio("audioSource", t))
            .Set("dudeEnterClip", Build.Clip("dudeEnter")).Set("dudeExitClip", Build.Clip("dudeExit"));
        return cp;
    }

    /// <summary>
    /// A convex obstacle on the Shape2D layer. Its corner normals are baked as the editor's
    /// triangulation would: the sum of the two outward normals of the edges at the corner.
    /// </summary>
    static void Shape(string name, float x, float y, params Vector2[] points)
    {
        var go = Build.Obj(name, null, x, y).Layer("Shape2D");
        go.AddComponent<MeshFilter>();
        go.AddComponent<MeshRenderer>();
        go.AddComponent<PolygonCollider2D>().points = points;
        var centre = Vector2.zero;
        foreach (var p in points)
            centre += p / points.Length;
        var normals = new Vector2[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            Vector2 prev = points[(i + points.Length - 1) % points.Length], p = points[i], next = points[(i + 1) % points.Length];
            normals[i] = (GameMath.GetNormal(prev, p, centre) + GameMath.GetNormal(p, next, centre)).normalized;
        }
        var shape = go.AddComponent<Shape2D>();
        shape.localPoints = points;
        shape.normals = normals;
    }

    static Vector2[] Box(float w, float h)
    {
        return new[] { new Vector2(-w / 2, -h / 2), new Vector2(w / 2, -h / 2), new Vector2(w / 2, h / 2), new Vector2(-w / 2, h / 2) };
    }

    static void Coin(float x, float y)
    {
        var coin = Build.Add<Coin>("Coin", null, x, y);
        coin.gameObject.Box(0.5f, 0.5f, true);
        coin.Set("audioSource", Build.Audio("audioSource", coin.transform))
            .Set("coinSprite", Build.Sprite("coinSprite", coin.transform, 0, 0, 0.5f, 0.5f));
    }

    /// <summary>
    /// Shoots straight up every 1.3 s.
    /// </summary>
    static void ArrowShooter(float x, float y)
    {
        var shooter = Build.Add<ArrowShooter>("ArrowShooter", null, x, y);
        shooter.shootPeriod = 1.3f;
        shooter.gameObject.Box(0.8f, 0.8f, true);
        shooter.arrowPoint = Build.Obj("arrowPoint", shooter.transform, 0, 0.6f).transform;
        shooter.spriteTransform = Build.Obj("spriteTransform", shooter.transform).transform;
        shooter.shooterSpriteRenderer = Build.Sprite("shooterSpriteRenderer", shooter.spriteTransform, 0, 0, 0.8f, 0.8f);
        shooter.shooterSpriteRenderer.color = new Color(0.6f, 0.4f, 0.2f);
    }

    /// <summary>
    /// A fence from x1 y1 to x2 y2; a periodic one is live 0.3 s of every 1.2 s.
    /// </summary>
    static void Fence(string name, float x1, float y1, float x2, float y2, bool periodic)
    {
        var fence = Build.Add<ElectricFence>(name, null, x1, y1);
        fence.node1 = Build.Obj("node1", fence.transform).transform;
        fence.node2 = Build.Obj("node2", fence.transform, x2 - x1, y2 - y1).transform;
        fence.dudeMask = Build.Mask("Dude");
        fence.lineRenderer = Build.Line("lineRenderer", fence.transform);
        fence.periodic = periodic;
        fence.activePeriodDuration = 0.3f;
        fence.inactivePeriodDuration = 0.9f;
        fence.electricColor = Color.cyan;
        fence.periodicElectricColor = Color.yellow;
    }

    /// <summary>
    /// Six standing riders in a 2 x 0.6 trigger across the rope.
    /// </summary>
    static void PowerUp(float x, float y)
    {
        var go = Build.Obj("ExtraDudePowerUp", null, x, y);
        var box = go.Box(2, 0.6f, true);
        var powerUp = go.AddComponent<ExtraDudePowerUp>().Set("boxCollider2D", box);
        powerUp.nDudes = 6;
        powerUp.standingDudePrefab = Assets.StandingDude;
    }
}
