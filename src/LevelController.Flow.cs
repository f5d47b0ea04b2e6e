/*
 * Runs one zip-line level from scene setup to the end screen. Awake finds the scene objects,
 * initialises the owned gameplay systems and starts play at the start checkpoint. Update reads
 * input and recounts stars, failing the level at zero stars. FixedUpdate steps every system in a
 * fixed order and then advances Physics2D. When dude sending finishes, play either moves on to the
 * target checkpoint or completes the mission. All runs share one LevelState whose flags gate
 * input, simulation and the end popups; StartGame replaces or reuses it on every start and
 * restart.
 */
using System.Collections;
using Pelnelin;
using UnityEngine;
using UnityEngine.UI;

public partial class LevelController : MonoBehaviour
{
    /// <summary>
    /// Cost in coins of one random booster, used for the check, the deduction and the price label.
    /// </summary>
    private const int BoosterPrice = 5;
    /// <summary>
    /// Boosters are offered from this level number on, and this exact level runs the booster
    /// tutorial.
    /// </summary>
    private const int BoosterTutorialLevel = 5;
    /// <summary>
    /// These systems are owned by this controller, initialised in SolveDependencies and advanced in
    /// Step; none is recreated on restart, so each is reset through its own Reset calls in
    /// StartGame.
    /// </summary>
    private readonly DudePathFollowerSystem dudePathFollowerSystem = new DudePathFollowerSystem();
    private readonly DudeSendingSystem dudeSendingSystem = new DudeSendingSystem();
    private readonly PathFollowerSystem pathFollowerSystem = new PathFollowerSystem();
    private readonly RotatorSystem rotatorSystem = new RotatorSystem();
    private readonly DudeKillerSystem dudeKillerSystem = new DudeKillerSystem();
    private readonly ArrowShooterSystem arrowShooterSystem = new ArrowShooterSystem();
    private readonly ElectricFenceSystem electricFenceSystem = new ElectricFenceSystem();
    private readonly LaserSystem laserSystem = new LaserSystem();
    private readonly LandMineSystem landMineSystem = new LandMineSystem();
    private readonly MineSystem mineSystem = new MineSystem();
    private readonly DudeShieldSystem dudeShieldSystem = new DudeShieldSystem();
    private readonly CheckPointSystem checkPointSystem = new CheckPointSystem();
    private readonly CoinSystem coinSystem = new CoinSystem();
    private readonly ExtraDudePowerUpSystem extraDudePowerUpSystem = new ExtraDudePowerUpSystem();
    private Player player;
    private DudeController dudeController;
    private GameUIController gameUiController;
    private LevelCore levelCore;
    private MissionCamera missionCamera;
    private TutorialFinger tutorialFinger;
    /// <summary>
    /// Replaced by StartGame on a full restart; RestartFromCheckPoint passes the current instance
    /// back in, so the same object carries over.
    /// </summary>
    private LevelState levelState = new LevelState();
    private Rope[] ropes;
    /// <summary>
    /// Written in Update only while the simulation runs and read in Step, so FixedUpdate uses the
    /// most recent frame's input and a paused game keeps the last value.
    /// </summary>
    private PlayerController.PlayerInput input;

    public PlayerController playerController;
    public GameObject gameOverPopupPrefab;
    public GameObject pausePopupPrefab;
    public GameObject missionCompletePopupPrefab;
    public GameObject restartPopupPrefab;
    public GameObject rateUsPopupPrefab;
    // booster popups
    public GameObject boosterPopupPrefab;
    public GameObject boosterActivePopupPrefab;
    public GameObject coinStorePopupPrefab;

    private void Awake()
    {
        // Must run first: every later call in Awake uses the references and initialised systems it
        // sets up.
        SolveDependencies();
        SetupRopesNodeLists(ropes);

        // The last argument is the larger of the starting dudes and the 3-star count; for example
        // 8 starting dudes with a 3-star count of 10 gives 10.
        gameUiController.Setup(levelCore.nDude1Star, levelCore.nDude2Star, levelCore.nDude3Star, Mathf.Max(levelCore.nDudeInit, levelCore.nDude3Star));
        gameUiController.pauseButton.onClick.AddListener(OnPauseButtonClicked);
        gameUiController.restartButton.onClick.AddListener(OnRestartButtonClicked);

        // The first start places the camera at once; restarts animate it.
        StartGame(checkPointSystem.checkPointStart, levelCore.nDudeInit, false);

        if (tutorialFinger != null)
            StartCoroutine(Tutorial());

        // Subscribed only once, here, because StartGame runs again on every restart and would
        // otherwise add the handler again.
        dudeSendingSystem.SendingComplete += OnDudeSendingComplete;

        if (RateUsPopup.ShowRateUs())
            Instantiate(rateUsPopupPrefab);
    }

    /// <summary>
    /// Ignored after a failure. If the checkpoint the dudes were sent to is the end checkpoint, the
    /// mission completes; otherwise that checkpoint becomes the current one.
    /// </summary>
    private void OnDudeSendingComplete()
    {
        if (levelState.missionFailed)
            return;

        if (checkPointSystem.targetCheckPoint == checkPointSystem.checkPointEnd)
        {
            // we reached checkPointEnd!
            MissionComplete();
        }
        else
        {
            // The systems are told about the arrival while currentCheckPoint still holds the
            // checkpoint being left.
            dudePathFollowerSystem.CheckPointReached();
            coinSystem.CheckPointReached();
            extraDudePowerUpSystem.CheckPointReached();

            SetCurrentCheckpoint(checkPointSystem.targetCheckPoint, true);
        }
    }

    private void OnRestartButtonClicked()
    {
        // Each restart choice removes the popup after running its restart.
        var popup = Instantiate(restartPopupPrefab).GetComponent<RestartPopup>();
        popup.restartFromCheckPointButton.onClick.AddListener(() =>
        {
            RestartFromCheckPoint();
            popup.GetComponent<DalPopup>().Remove();
        });
        popup.restartFromStartButton.onClick.AddListener(() =>
        {
            RestartMission();
            popup.GetComponent<DalPopup>().Remove();
        });
        popup.closeButton.onClick.AddListener(() => popup.GetComponent<DalPopup>().Remove());
    }

    private void SolveDependencies()
    {
        // The checkpoint system is initialised before the systems that are handed it, and
        // dudeController is found before the systems that take it.
        levelCore = FindObjectOfType<LevelCore>();
        ropes = FindObjectsOfType<Rope>();

        checkPointSystem.Init();

        dudeController = FindObjectOfType<DudeController>();
        tutorialFinger = FindObjectOfType<TutorialFinger>();
        player = FindObjectOfType<Player>();
        missionCamera = FindObjectOfType<MissionCamera>();
        gameUiController = FindObjectOfType<GameUIController>();

        coinSystem.Init();
        extraDudePowerUpSystem.Init(dudeController, dudePathFollowerSystem);

        dudeSendingSystem.Init(dudeController, dudePathFollowerSystem, checkPointSystem, player);
        dudeKillerSystem.Init(dudeController);
        arrowShooterSystem.Init(dudeController);
        electricFenceSystem.Init(dudeController);
        laserSystem.Init(dudeController);
        landMineSystem.Init(dudeController);
        mineSystem.Init(dudeController);

        pathFollowerSystem.Init();
        rotatorSystem.Init();
    }

    /// <summary>
    /// A null oldLevelState means a full restart with a fresh state and full coin and power-up
    /// resets; a passed state means a restart from startCheckpoint, with resets back to that
    /// checkpoint.
    /// </summary>
    private void StartGame(CheckPoint startCheckpoint, int nDudes, bool animateCamera, LevelState oldLevelState = null)
    {
        // Stops this component's coroutines, including the tutorial, the end-screen sequence and
        // the dance loop; the camera's animation runs on MissionCamera and is not stopped here.
        StopAllCoroutines();

        // Arrival counts are cleared for every checkpoint. RestartFromCheckPoint reads its dude
        // count as an argument before this runs, so that value survives the clear.
        foreach (var checkPoint in checkPointSystem.checkPoints)
            checkPoint.arrivedDudeNumber = 0;

        if (oldLevelState == null)
        {
            oldLevelState = new LevelState();

            coinSystem.Reset();
            extraDudePowerUpSystem.Reset();
        }
        else
        {
            coinSystem.ResetToCheckpoint();
            extraDudePowerUpSystem.ResetToCheckpoint(startCheckpoint);
        }

        // On a replay of an already completed level the coins are hidden.
        if (LevelDataManager.IsLevelCompleted(LevelListData.Type.ZipLine, CustomSceneManager.CurrentLevelData.LevelNo))
            coinSystem.HideCoins();

        levelState = oldLevelState;
        // The rope state is forced back to CanMove whatever state a reused LevelState was left in.
        levelState.ropeStateMachine.currentState = RopeStateMachine.RopeState.CanMove;
        levelState.runSimulation = true;
        levelState.missionFailed = false;
        levelState.missionCompleted = false;
        // Turned back on because the end screen deactivates the player.
        player.gameObject.SetActive(true);

        // The dudes are rebuilt at startCheckpoint with nDudes members, so any dude added by an
        // earlier booster is dropped.
        dudeController.ResetAndCreateDudes(nDudes, startCheckpoint);
        dudePathFollowerSystem.Reset();
        dudeSendingSystem.Reset();
        landMineSystem.Reset();
        mineSystem.Reset();

        gameUiController.Show();
        playerController.Reset();

        SetCurrentCheckpoint(startCheckpoint, animateCamera);

        AdsAndAnalyticsLevelStart();

        // Runs on every start, so each restart offers the booster popup again.
        ShowBoosterPopup();
    }

    /// <summary>
    /// Offered from BoosterTutorialLevel on. At that exact level a player short of BoosterPrice
    /// coins is given BoosterPrice coins, so the tutorial purchase is always affordable, and the
    /// booster is forced to SpeedBooster.
    /// </summary>
    private void ShowBoosterPopup()
    {
        var levelNo = CustomSceneManager.CurrentLevelData.LevelNo;
        if (levelNo < BoosterTutorialLevel)
            return;

        // For example level 4 gets no popup, level 5 gets the tutorial version and levels from 6
        // up get the normal popup.
        var boosterPopup = Instantiate(boosterPopupPrefab).GetComponent<BoosterPopup>();
        if (levelNo == BoosterTutorialLevel)
        {
            boosterPopup.ShowTutorial();
            if (CurrencyManager.CoinNumber < BoosterPrice)
                CurrencyManager.CoinNumber += BoosterPrice;
        }

        boosterPopup.boosterPriceText.text = $"{BoosterPrice}";

        boosterPopup.closeButton.onClick.AddListener(() => boosterPopup.GetComponent<DalPopup>().Remove());
        boosterPopup.randomBoosterButton.onClick.AddListener(() =>
        {
            if (CurrencyManager.CoinNumber >= BoosterPrice)
            {
                CurrencyManager.CoinNumber -= BoosterPrice;

                // Draws one entry uniformly from BoosterTypeList.Values; at the tutorial level the
                // draw is then overridden.
                var boosterType = BoosterTypeList.Values[Random.Range(0, BoosterTypeList.Values.Length)];

                if (levelNo == BoosterTutorialLevel)
                    boosterType = BoosterTypeList.SpeedBooster;

                boosterPopup.GetComponent<DalPopup>().Remove();
                // The booster takes effect only when the active-booster popup calls back, not at
                // purchase.
                Instantiate(boosterActivePopupPrefab).GetComponent<BoosterActivePopup>().Setup(boosterType, () =>
                {
                    ApplyBooster(boosterType);
                });
            }
            else
            {
                // With too few coins the store opens and the booster popup stays open for another
                // try.
                Instantiate(coinStorePopupPrefab);
            }
        });
    }

    /// <summary>
    /// Works on the dudes present at the call; dudes created by a later StartGame get no effect.
    /// </summary>
    private void ApplyBooster(BoosterType boosterType)
    {
        if (boosterType == BoosterTypeList.SpeedBooster)
        {
            // Only the speed booster changes the sending system's dude speed; the other two add
            // dudes or shields.
            dudeSendingSystem.dudeSpeed = DudeSendingSystem.FastSpeed;
            foreach (var dude in dudeController.dudes)
            {
                var dudeEffect = Instantiate(boosterType.dudeEffectPrefab, dude.transform).transform;
                dudeEffect.localPosition = Vector3.zero;
            }
        }
        else if (boosterType == BoosterTypeList.ShieldBooster)
        {
            foreach (var dude in dudeController.dudes)
            {
                // Each shield is attached to its dude and also registered with dudeShieldSystem,
                // which steps it every fixed step.
                var dudeEffect = Instantiate(boosterType.dudeEffectPrefab, dude.transform).GetComponent<DudeShield>();
                dudeEffect.transform.localPosition = Vector3.zero;
                dude.shield = dudeEffect;

                dudeShieldSystem.AddShield(dudeEffect);
            }
        }
        else if (boosterType == BoosterTypeList.ExtraDudeBooster)
        {
            // The count is read before the loop, so the dudes are exactly doubled. For 3 dudes, i
            // runs 0 to 2: AddDude gets 3, 5 and 7, the positions are slots 3, 4 and 5 of 6, and
            // PlayEffect gets 4, 6 and 8.
            var nDudes = dudeController.dudes.Count;
            for (var i = 0; i < nDudes; i++)
            {
                var dudeType = DudeTypeList.RandomType();
                var dude = dudeController.AddDude(dudeType, nDudes + i * 2);
                dude.view.SetModeWait();
                dude.transform.position = checkPointSystem.currentCheckPoint.GetDudePos(nDudes + i, nDudes * 2);
                var extraDudeEffect = Instantiate(boosterType.dudeEffectPrefab, dude.transform).GetComponent<ExtraDudeEffect>();
                extraDudeEffect.transform.localPosition = Vector3.zero;
                extraDudeEffect.PlayEffect(dudeType, nDudes + i * 2 + 1);
            }
        }
    }

    /// <summary>
    /// Moves the camera to the checkpoint's bounds and hooks the player's rope to that checkpoint's
    /// anchor and hook points.
    /// </summary>
    private void SetCurrentCheckpoint(CheckPoint checkPoint, bool animateCamera)
    {
        checkPointSystem.currentCheckPoint = checkPoint;
        missionCamera.Setup(checkPointSystem.currentCheckPoint.Bounds, animateCamera);
        player.SetupRope(checkPointSystem.currentCheckPoint.RopeAnchorPos, checkPointSystem.currentCheckPoint.RopeHookPos);
    }

    private void AdsAndAnalyticsLevelStart()
    {
        FacebookSDKManager.SendLevelStart();
        UnitySingleton<FirebaseSDKManager>.Instance.SendLevelStart();

        UnitySingleton<AdmobSDKManager>.Instance.CheckAdInventory();
        // The interstitial at level start is skipped on level 0 and otherwise shown only once the
        // ad timer has completed.
        if (CustomSceneManager.CurrentLevelData.LevelNo != 0 &&
            UnitySingleton<AdmobSDKManager>.Instance.IsInterTimerCompleted())
        {
            ShowInter();
        }
    }

    /// <summary>
    /// Does nothing when ads are removed or no interstitial is loaded. Otherwise it sends the
    /// analytics events, shows the ad and resets the timer, so the next one waits a full interval.
    /// </summary>
    private void ShowInter()
    {
        if (AdmobSDKManager.AdsRemoved)
            return;

        // will only show ads by admob became it's the main adNetwork
        if (UnitySingleton<AdmobSDKManager>.Instance.HasInterstitial())
        {
            UnitySingleton<FirebaseSDKManager>.Instance.SendInter();
            FacebookSDKManager.SendInter();

            UnitySingleton<AdmobSDKManager>.Instance.ShowInterstitial();
            UnitySingleton<AdmobSDKManager>.Instance.ResetInterTimer();
        }
    }

    private void OnPauseButtonClicked()
    {
        // Also guards the Escape key, so a second pause popup cannot open while paused or after
        // the level has ended; a failed level keeps running behind its game-over popup.
        if (!levelState.runSimulation || levelState.missionFailed)
            return;

        // With this false, FixedUpdate stops stepping the systems and physics, and Update stops
        // reading input.
        levelState.runSimulation = false;

        var popup = Instantiate(pausePopupPrefab).GetComponent<PausePopup>();
        popup.restartButton.onClick.AddListener(() =>
        {
            popup.Remove();
            RestartMission();
        });
        // Both menu buttons leave the scene, so the simulation is not resumed for them.
        popup.levelMenuButton.onClick.AddListener(CustomSceneManager.LoadLevelMenu);
        popup.mainMenuButton.onClick.AddListener(CustomSceneManager.LoadMainMenu);
        popup.resumeButton.onClick.AddListener(() =>
        {
            popup.Remove();
            levelState.runSimulation = true;
        });
    }

    /// <summary>
    /// All Shape2D objects are gathered into one node list, and each rope gets its own Copy of it.
    /// </summary>
    private static void SetupRopesNodeLists(Rope[] ropes)
    {
        var allShapes = FindObjectsOfType<Shape2D>();
        var allNodes = NodeList.CreateNodeList(allShapes);

        foreach (var rope in ropes)
            rope.nodeList = allNodes.Copy();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnPauseButtonClicked();
        }

        // The tutorial finger supplies the input until its scripted movement finishes, after which
        // the real player controller takes over.
        if (levelState.runSimulation)
        {
            if (tutorialFinger != null && !tutorialFinger.FingerMovementCompleted)
                input = tutorialFinger.ReadInput();
            else
                input = playerController.ReadInput();

            var hookWorldPos = (Vector2)player.hookTransform.transform.position;
            player.rope.UpdateLineRenderer(hookWorldPos);
        }

        // Stars are recounted every frame, even while paused, and the UI bar follows the live dude
        // count.
        levelState.nStars = GetNumberOfStars();
        gameUiController.UpdateBar(dudeController.dudes.Count, levelState.nStars);

        // MissionFailed guards against repeats, so calling it every frame at zero stars opens only
        // one popup.
        if (levelState.nStars == 0)
            MissionFailed();
    }

    /// <summary>
    /// Counts against the thresholds from the top down. For example, with thresholds of 3, 5 and 8
    /// stars, 6 dudes earn 2 stars, 8 earn 3 and 2 earn 0.
    /// </summary>
    private int GetNumberOfStars()
    {
        var nDudes = dudeController.dudes.Count;
        if (nDudes >= levelCore.nDude3Star)
            return 3;
        if (nDudes >= levelCore.nDude2Star)
            return 2;
        if (nDudes >= levelCore.nDude1Star)
            return 1;
        return 0;
    }

    /// <summary>
    /// Step also advances Physics2D, so while paused neither the systems nor physics move.
    /// </summary>
    private void FixedUpdate()
    {
        if (!levelState.runSimulation)
            return;

        Step(Time.fixedDeltaTime);
    }

    private void MissionComplete()
    {
        // Both end states are final until a restart, so completion cannot follow failure or run
        // twice.
        if (levelState.missionCompleted || levelState.missionFailed)
            return;

        levelState.runSimulation = false;
        levelState.missionCompleted = true;

        // Checked before LevelComplete records the level, so tracking fires only on the first
        // completion.
        if (!LevelDataManager.IsLevelCompleted(LevelListData.Type.ZipLine, CustomSceneManager.CurrentLevelData.LevelNo))
            FacebookSDKManager.TrackLevel(CustomSceneManager.CurrentLevelData.LevelNo);

        var levelData = CustomSceneManager.CurrentLevelData;
        LevelDataManager.LevelComplete(LevelListData.Type.ZipLine, levelData.LevelNo, levelState.nStars);

        // earn coin
        CurrencyManager.CoinNumber += coinSystem.NumberOfCollectedCoins;

        DalDataManager.Save();

        StartCoroutine(CMissionComplete(levelData.LevelNo, levelState.nStars));
    }

    /// <summary>
    /// Wires the end popup's buttons, frames the camera on the finish, hides the player and UI,
    /// starts the dance, and then waits for the popup animation.
    /// </summary>
    private IEnumerator CMissionComplete(int currentLevel, int nStars)
    {
        SoundManager.PlayLevelComplete();

        var mp = Instantiate(missionCompletePopupPrefab).GetComponent<LevelCompletePopup>();
        // Next
        mp.continueButton.onClick.AddListener(() =>
        {
            var nextLevel = currentLevel + 1;
            var nLevels = LevelDataManager.GetNumberOfLevels(LevelListData.Type.ZipLine);
            // For example, level 9 of 10 loads level 10; on the last level the main menu loads
            // instead.
            if (nextLevel < nLevels)
                CustomSceneManager.LoadMission(LevelDataManager.GetLevelData(LevelListData.Type.ZipLine, currentLevel + 1));
            else
                CustomSceneManager.LoadMainMenu();

            if (UnitySingleton<AdmobSDKManager>.Instance.IsInterTimerCompleted())
                ShowInter();
        });

        // Retry
        mp.restartButton.onClick.AddListener(() =>
        {
            mp.GetComponent<DalPopup>().Remove();
            RestartMission();
        });

        // Earn x2 Coin
        mp.rewardedCoinButton.onClick.AddListener(() =>
        {
            if (UnitySingleton<AdmobSDKManager>.Instance.HasRewardedVideo())
            {
                UnitySingleton<AdmobSDKManager>.Instance.ShowRewardedVideo((watched) =>
                {
                    // The collected coins are added a second time and the button is hidden, so the
                    // reward can be claimed only once per popup.
                    if (watched)
                    {
                        mp.rewardedCoinButton.gameObject.SetActive(false);
                        CurrencyManager.CoinNumber += coinSystem.NumberOfCollectedCoins;
                        StartCoroutine(mp.SendCoinAnimation(coinSystem.NumberOfCollectedCoins));
                        DalDataManager.Save();
                    }
                });

                FacebookSDKManager.SendRewarded();
                UnitySingleton<FirebaseSDKManager>.Instance.SendRewarded();
            }
        });

        // Menu
        mp.mainMenuButton.onClick.AddListener(CustomSceneManager.LoadMainMenu);

        // Frames a 3.5 by 3.5 area centred 2.5 units left of and 4 units below the end checkpoint;
        // MissionCamera.Setup then adds 6 units of height.
        var missionBounds = new Rect();
        var camCenter = (Vector2)checkPointSystem.checkPointEnd.transform.position;
        var camSize = new Vector2(3.5f, 3.5f);
        camCenter = camCenter + new Vector2(-2.5f, -4);
        missionBounds.center = camCenter;
        missionBounds.size = camSize;
        missionCamera.Setup(missionBounds, true);

        player.gameObject.SetActive(false);

        gameUiController.Hide();

        StartCoroutine(DanceDude());

        yield return mp.PlayAnimation(coinSystem.NumberOfCollectedCoins, nStars);
    }

    /// <summary>
    /// Rocks each dude's detachable part between -10 and 10 degrees around z, with a 0.25-second
    /// period for each swing.
    /// </summary>
    private IEnumerator DanceDude()
    {
        DalInterpolation rotationInter = new DalInterpolation(-10, 10, DalEasing.SmoothStart2Stop2);

        yield return DalCoroutines.PlayAnimationLoopRepeat(0.25f, (nTime, counter) =>
        {
            foreach (var dude in dudeController.dudes)
                dude.dudeDetachablePart.transform.localRotation = Quaternion.Euler(0f, 0f, rotationInter.InterpolatePingPong(nTime, counter));

            return true;
        });
    }

    private void MissionFailed()
    {
        // runSimulation stays true, so the world keeps stepping behind the popup, while Step skips
        // player input once failed.
        if (levelState.missionCompleted || levelState.missionFailed)
            return;

        SoundManager.PlayLevelFailed();

        levelState.missionFailed = true;

        var gameOverPopup = Instantiate(gameOverPopupPrefab).GetComponent<GameOverPopup>();
        gameOverPopup.restartButton.onClick.AddListener(() =>
        {
            gameOverPopup.GetComponent<DalPopup>().Remove();
            RestartFromCheckPoint();
        });
    }

    /// <summary>
    /// Restarts at the current checkpoint with as many dudes as arrived there, reusing levelState
    /// so the checkpoint-style resets run.
    /// </summary>
    private void RestartFromCheckPoint()
    {
        StartGame(checkPointSystem.currentCheckPoint, checkPointSystem.currentCheckPoint.arrivedDudeNumber, true, levelState);
    }

    /// <summary>
    /// Player input is handled first so the rope state is current. Hazards and movers step next,
    /// then pickups and shields, then sending, and Physics2D is stepped last.
    /// </summary>
    private void Step(float deltaTime)
    {
        var ignoreSending = false;

        if (!levelState.missionFailed && !levelState.missionCompleted)
            HandleInput(out ignoreSending);

        rotatorSystem.Step(deltaTime);
        pathFollowerSystem.Step(deltaTime);
        dudePathFollowerSystem.Step(deltaTime);
        dudeKillerSystem.Step(deltaTime);
        arrowShooterSystem.Step(deltaTime);
        electricFenceSystem.Step(deltaTime);
        laserSystem.Step(deltaTime);
        landMineSystem.Step(deltaTime);
        mineSystem.Step(deltaTime);

        extraDudePowerUpSystem.Step(deltaTime);
        coinSystem.Step(deltaTime);
        dudeShieldSystem.Step(deltaTime);

        // Dudes are sent only while the finger is down and HandleInput did not report the press
        // inside the player's radius.
        dudeSendingSystem.Step(deltaTime, input.fingerDown && !ignoreSending, levelState.ropeStateMachine.currentState);
        player.SetRopeState(levelState.ropeStateMachine.currentState);

        Physics2D.Simulate(deltaTime);
    }

    /// <summary>
    /// Feeds the rope state machine in three stages: path-follower status first, then player
    /// movement in movable states, then whether the hook sits inside another checkpoint.
    /// </summary>
    private void HandleInput(out bool insideRadius)
    {
        if (dudePathFollowerSystem.AllFollowersCompleted())
            levelState.ropeStateMachine.Action(RopeStateMachine.RopeAction.EmptyDudePathFollower);
        else
            levelState.ropeStateMachine.Action(RopeStateMachine.RopeAction.NonEmptyDudePathFollower);

        insideRadius = false;
        switch (levelState.ropeStateMachine.currentState)
        {
            case RopeStateMachine.RopeState.CanMove:
            case RopeStateMachine.RopeState.CanMoveAndCanSend:
                // The player moves only in the two movable rope states; in Stopped or Temp,
                // insideRadius stays false.
                player.HandleInput(input, out insideRadius);
                break;
        }

        var hookWorldPos = (Vector2)player.hookTransform.position;

        // calc insideCheckpoint
        var insideCheckpoint = false;
        // The loop does not break, so if the hook is inside several checkpoints the last one in
        // the array becomes the target. When it is inside none, targetCheckPoint keeps its old
        // value.
        for (var i = 0; i < checkPointSystem.checkPoints.Length; i++)
            if (checkPointSystem.checkPoints[i] != checkPointSystem.currentCheckPoint &&
                checkPointSystem.checkPoints[i].InsideCheckPoint(hookWorldPos))
            {
                checkPointSystem.targetCheckPoint = checkPointSystem.checkPoints[i];
                insideCheckpoint = true;
            }

        if (insideCheckpoint)
            levelState.ropeStateMachine.Action(RopeStateMachine.RopeAction.InsideCheckPoint);
        else
            levelState.ropeStateMachine.Action(RopeStateMachine.RopeAction.OutSideCheckPoint);
    }

    private void RestartMission()
    {
        // Tutorial levels reload the whole scene, because the Tutorial coroutine starts only in
        // Awake and StartGame stops it.
        if (tutorialFinger)
        {
            CustomSceneManager.LoadMission(CustomSceneManager.CurrentLevelData );
        }
        else
        {
            StartGame(checkPointSystem.checkPointStart, levelCore.nDudeInit, true);
            DalDataManager.Save();
        }
    }

    /// <summary>
    /// Keeps the tap-and-hold hint hidden until the rope can send and the scripted finger has
    /// finished. The hint then stays visible until play leaves the start checkpoint. If sending has
    /// not begun, the sending wait ends at once and the checkpoint wait covers it.
    /// </summary>
    private IEnumerator Tutorial()
    {
        tutorialFinger.tapAndHold.SetActive(false);
        while (levelState.ropeStateMachine.currentState != RopeStateMachine.RopeState.CanMoveAndCanSend ||
               !tutorialFinger.FingerMovementCompleted)
        {
            yield return null;
        }

        tutorialFinger.tapAndHold.SetActive(true);

        while (dudeSendingSystem.sending)
        {
            yield return null;
        }

        while (checkPointSystem.currentCheckPoint == checkPointSystem.checkPointStart)
        {
            yield return null;
        }

        tutorialFinger.tapAndHold.SetActive(false);
    }
}
