/*
 * Runs the screen flow and round rules. Each Show method fades a set of GUI panels in or out
 * through GuiManager and turns the camera, player and helper components on or off for that stage.
 * A round goes ShowRoundStartScreen, a three-second countdown coroutine, ShowRoundScreen, then
 * ShowPostRoundAdScreen and ShowPostRoundScreen. RoundTime, in milliseconds, is shared with
 * GameLoop, which moves it each frame, while IncreaseTime adds bonuses and notifies
 * OnTimeIncrease. Collision and parking callbacks turn impact magnitude into damage or score, and
 * a park pays out score, time and a screen flash.
 */
using System;
using System.Collections;
using ALRORIO;
using UnityEngine;
using Random = UnityEngine.Random;

public class GameManager : AlrorioSingleton<GameManager>
{
    /// <summary>
    /// 60000 ms, so a time-trial round starts with 60 seconds.
    /// </summary>
    private const float ROUND_TIME = 60000;
    /// <summary>
    /// Each park adds 25 seconds to the clock.
    /// </summary>
    private const float PARK_TIME_BONUS = 25000;
    /// <summary>
    /// Layer bitmasks, each 1 &lt;&lt; n: 256 is layer 8 and 16384 is layer 14.
    /// </summary>
    public const int LM_NGUI = 256;
    public const int LM_MAP_FLOOR = 512;
    public const int LM_PLAYER = 1024;
    public const int LM_VEHICLES = 2048;
    public const int LM_MAP_OBSTACLE = 4096;
    public const int LM_POWER_UP = 8192;
    public const int LM_TARGET_SPOT = 16384;

    /// <summary>
    /// The end-round handle is stopped in ShowPostRoundScreen if it is running.
    /// </summary>
    private BC _bcEndRoundCheck;
    private BC _bcRoundStart;
    /// <summary>
    /// Milliseconds, and written each frame by GameLoop.
    /// </summary>
    public float RoundTime;

    [SerializeField]
    private AudioSource _moneySound;

    [SerializeField]
    private AudioSource _guiSound, _startSound, _bombSound;

    public event Action AllAssetsLoaded;

    public ScoreManager.ScoreHandle OnTimeIncrease { get; set; }

    public GameModes GameMode { get; set; }

    protected override void Awake()
    {
        base.Awake();
        // Caps rendering at 30 frames per second and fixes the screen to landscape.
        Application.targetFrameRate = 30;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }

    private void Start()
    {
        // Seeds Unity's random generator from the millisecond part of the clock, a value from 0 to
        // 999.
        Random.seed = DateTime.Now.Millisecond;
        ShowSplashScreen();

        GA.API.Design.NewEvent("Initializing");

        AlrorioSingleton<PSettings>.I.ShowHighscoreLabel = false;
        AlrorioSingleton<CameraManager>.I.Cam.enabled = false;
    }

    private void ShowSplashScreen()
    {
        AlrorioSingleton<GuiManager>.I.FadeManyIn(GuiALRORIO<PSplash>.PT, GuiALRORIO<PBlack>.PT,
            GuiALRORIO<PTitle>.PT, GuiALRORIO<PSettings>.PT);

        AlrorioSingleton<PBlack>.I.PreloaderTexture.enabled = true;
        // The preloader texture's collider is on only for the splash screen, and the menu and mode
        // screens turn it off.
        AlrorioSingleton<PBlack>.I.PreloaderTexture.collider.enabled = true;
    }

    public void ShowMenuScreen()
    {
        AlrorioSingleton<GuiManager>.I.FadeManyIn(GuiALRORIO<PTitle>.PT, GuiALRORIO<PMenu>.PT,
            GuiALRORIO<PBlack>.PT);

        GuiALRORIO<PSplash>.PT.FadePanelOut(0.3f);

        AlrorioSingleton<PBlack>.I.PreloaderTexture.enabled = true;
        AlrorioSingleton<PBlack>.I.PreloaderTexture.collider.enabled = false;

        AlrorioSingleton<PSettings>.I.ShowHighscoreLabel = true;
        AlrorioSingleton<CameraManager>.I.Cam.enabled = false;
    }

    public void ShowGameModeScreen()
    {
        AlrorioSingleton<PBlack>.I.PreloaderTexture.enabled = true;
        AlrorioSingleton<PBlack>.I.PreloaderTexture.collider.enabled = false;

        AlrorioSingleton<GuiManager>.I.FadeAllOut();
        AlrorioSingleton<GuiManager>.I.FadeManyIn(GuiALRORIO<PBlack>.PT,
            GuiALRORIO<PGameModeSelection>.PT, GuiALRORIO<PSettings>.PT);

        // Asks for an interstitial ad here so that ShowPostRoundAdScreen can display it after the
        // round.
        AlrorioSingleton<Admob>.I.RequestInterstital();
        AlrorioSingleton<CameraManager>.I.Cam.enabled = false;
    }

    public void ShowTutorialScreen()
    {
        AlrorioSingleton<GuiManager>.I.FadeAllOut();
        AlrorioSingleton<GuiManager>.I.FadeManyIn(GuiALRORIO<PBlack>.PT,
            GuiALRORIO<PSettings>.PT, GuiALRORIO<PTutorial>.PT);

        AlrorioSingleton<PBlack>.I.PreloaderTexture.enabled = false;

        AlrorioSingleton<PTutorial>.I.UpdateTutorialText();
    }

    public void ShowCarCustomizationScreen()
    {
        AlrorioSingleton<VehicleSorter>.I.SortVehicles();
        AlrorioSingleton<GuiManager>.I.FadeAllOut();
        AlrorioSingleton<GuiManager>.I.FadeManyIn(GuiALRORIO<PCarCustomization>.PT,
            GuiALRORIO<PSettings>.PT);

        AlrorioSingleton<PCarCustomization>.I.UpdateGui();

        AlrorioSingleton<ArrowPointer>.I.enabled = false;
        AlrorioSingleton<GameStartCamPosition>.I.enabled = true;
        AlrorioSingleton<CameraManager>.I.Cam.enabled = true;
    }

    public void ShowRoundStartScreen()
    {
        AlrorioSingleton<GameStartCamPosition>.I.enabled = false;

        // Moves the vehicle to (1000, 0, 0) before Reset, then makes its rigidbody non-kinematic
        // so that physics acts on it again.
        AlrorioSingleton<Player>.I.CurrentPlayerVehicle.ThisT.position = new Vector3(1000, 0, 0);
        AlrorioSingleton<Player>.I.Reset();
        AlrorioSingleton<Player>.I.CurrentPlayerVehicle.ThisR.isKinematic = false;
        AlrorioSingleton<Player>.I.SetFlyCamCamera();
        AlrorioSingleton<ScoreManager>.I.Reset();


        AlrorioSingleton<GuiManager>.I.FadeAllOut();
        AlrorioSingleton<GuiManager>.I.FadeManyIn(GuiALRORIO<PHud>.PT, GuiALRORIO<PSettings>.PT,
            GuiALRORIO<PRoundStart>.PT);

        AlrorioSingleton<PHud>.I.UpdateGameModeLabel();
        AlrorioSingleton<PHud>.I.UpdateFlyCamSlider();
        AlrorioSingleton<PHud>.I.UpdateDamagesLabel();
        AlrorioSingleton<PHud>.I.UpdateScoreLabel();
        AlrorioSingleton<PHud>.I.enabled = true;

        AlrorioSingleton<PBlack>.I.BlackSprite.color = PBlack.DarkGrey;
        AlrorioSingleton<PSettings>.I.ShowHighscoreLabel = false;   
        AlrorioSingleton<CameraManager>.I.Cam.enabled = true;

        // Starts the countdown as a BC stored through the ref in _bcRoundStart, and
        // ShowRoundScreen runs when it ends.
        BCManager.Begin(ref _bcRoundStart, CR_RoundStartTimer(), this, "Round Start");
    }

    public void ShowHighscoreTableScreen()
    {
        AlrorioSingleton<GuiManager>.I.FadeAllOut();
        AlrorioSingleton<GuiManager>.I.FadeManyIn(GuiALRORIO<PBlack>.PT,
            GuiALRORIO<PSettings>.PT, GuiALRORIO<PHighscoreTableScreen>.PT);
        AlrorioSingleton<PBlack>.I.PreloaderTexture.enabled = false;
        AlrorioSingleton<CameraManager>.I.Cam.enabled = false;
        AlrorioSingleton<PHighscoreTableScreen>.I.Refresh();
    }

    private IEnumerator CR_RoundStartTimer()
    {
        // SetTime gets 3, 2 and 1 one second apart, each with a beep at pitch 1, and a pitch-2
        // beep then marks the start about three seconds in.
        _startSound.pitch = 1;
        for (int i = 3; i > 0; --i)
        {
            AlrorioSingleton<PRoundStart>.I.SetTime(i);
            _startSound.Play();

            yield return new WaitForSeconds(1);
        }
        _startSound.pitch = 2;
        _startSound.Play();

        ShowRoundScreen();
    }

    private void ShowRoundScreen()
    {
        AlrorioSingleton<GuiManager>.I.FadeAllOut();
        AlrorioSingleton<GuiManager>.I.FadeManyIn(GuiALRORIO<PHud>.PT, GuiALRORIO<PSettings>.PT);

        AlrorioSingleton<Player>.I.enabled = true;
        AlrorioSingleton<PHints>.I.ShowHints = true;
        AlrorioSingleton<PHints>.I.ShowHintGeneral();

        // Time trial starts from zero and gains 60000 through IncreaseTime so that OnTimeIncrease
        // fires, free roam counts up from zero, and any other mode throws.
        RoundTime = 0;
        switch (GameMode)
        {
            case GameModes.TimeTrial:
                IncreaseTime(ROUND_TIME);
                break;
            case GameModes.FreeRoam:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        AlrorioSingleton<ParkingChecker>.I.enabled = true;
        AlrorioSingleton<ArrowPointer>.I.enabled = true;

        AlrorioSingleton<CameraManager>.I.Cam.enabled = true;
        enabled = true;

        gameObject.layer = 1;

        AlrorioSingleton<PowerUpManager>.I.RunPowerUps = true;
        // Enabling GameLoop runs its OnEnable, which shows the HUD and sets timeScale to 1, and
        // starts the clock.
        AlrorioSingleton<GameLoop>.I.enabled = true;
    }

    public void ShowPostRoundAdScreen()
    {
        // GameLoop has already cleared its _playing flag before calling this, so its OnDisable
        // shows no pause menu.
        enabled = false;
        AlrorioSingleton<CameraManager>.I.Cam.enabled = false;

        AlrorioSingleton<Admob>.I.DisplayInterstital();

        ShowPostRoundScreen();
    }

    public void ShowPostRoundScreen()
    {
        AlrorioSingleton<GameStartPlayerPosition>.I.enabled = false;

        AlrorioSingleton<PHints>.I.ShowHints = false;

        AlrorioSingleton<GuiManager>.I.FadeAllOut();

        AlrorioSingleton<PSettings>.I.ShowHighscoreLabel = true;
        AlrorioSingleton<GuiManager>.I.FadeManyIn(GuiALRORIO<PBlack>.PT, GuiALRORIO<PPostRound>.PT,
            GuiALRORIO<PSettings>.PT);

        AlrorioSingleton<PBlack>.I.BlackSprite.color = PBlack.DarkGrey;
        AlrorioSingleton<PPostRound>.I.UpdateStats();

        AlrorioSingleton<PHints>.I.ShowHints = false;

        AlrorioSingleton<CameraManager>.I.Cam.enabled = false;
        // Puts the time scale back to 1 in case a pause through GameLoop left it at 0.
        Time.timeScale = 1;

        AlrorioSingleton<PowerUpManager>.I.RunPowerUps = false;
        AlrorioSingleton<Player>.I.enabled = false;
        AlrorioSingleton<ParkingChecker>.I.enabled = false;

        // Stops the end-round check only if it is running.
        if (BCManager.BcIsRunning(_bcEndRoundCheck))
            _bcEndRoundCheck.Stop(false);
    }

    public void ShowRateUsScreen(Action onFinished)
    {
        // If the game is already rated, the callback runs at once; otherwise the panel fades in
        // and the callback waits in PRateUs.Completed.
        if (AlrorioSingleton<PRateUs>.I.HasBeenRated)
        {
            onFinished();
        }
        else
        {
            GuiALRORIO<PRateUs>.PT.FadePanelIn(0.3f);
            AlrorioSingleton<PRateUs>.I.Completed = onFinished;
        }
    }

    public void OnCollide(float magnitude)
    {
        // Scaled by 60, so a magnitude of 2.5 gives 150, which goes to score under cash-for-crash,
        // otherwise to damages, and nowhere while invulnerable. Cash-for-crash wins over
        // invulnerability.
        magnitude *= 60;
        if (PuCashForCrash.CashForCrash)
            AlrorioSingleton<ScoreManager>.I.Cnt += magnitude;
        else if (PuInvulnerable.Invulnerable == false)
            AlrorioSingleton<ScoreManager>.I.Damages += magnitude;
        AlrorioSingleton<PHints>.I.ShowHintCollision();
    }

    public void OnPark()
    {
        Debug.Log("OnPark");

        GA.API.Design.NewEvent("Parked", AlrorioSingleton<Player>.I.CurrentPlayerVehicle.ThisT.position);

        // The park bonus is 1000 minus damages, floored at 0, so 350 damage pays 650 and 1000 or
        // more pays nothing; damages then reset for the next park.
        AlrorioSingleton<ScoreManager>.I.Cnt += AlrorioSingleton<ScoreManager>.I.Damages < 1000
            ? 1000 - AlrorioSingleton<ScoreManager>.I.Damages
            : 0;
        AlrorioSingleton<ScoreManager>.I.Damages = 0;
        AlrorioSingleton<PHints>.I.ShowHintParked();
        AlrorioSingleton<VehicleSorter>.I.SortVehicles();

        IncreaseTime(PARK_TIME_BONUS);
        _startSound.Play();
        AlrorioSingleton<ScoreManager>.I.ParkTimes++;

        StartCoroutine(CR_FlashScreen());
    }

    private IEnumerator CR_FlashScreen()
    {
        // Shows the black panel fully opaque with a white sprite for 0.2 s, then fades it out over
        // 0.5 s.
        GuiALRORIO<PBlack>.PT.SetAlpha(1);
        AlrorioSingleton<PBlack>.I.BlackSprite.color = Color.white;
        AlrorioSingleton<PBlack>.I.BlackSprite.enabled = true;
        yield return new WaitForSeconds(0.2f);
        GuiALRORIO<PBlack>.PT.FadePanelOut(0.5f);
    }

    public void IncreaseTime(float amount)
    {
        RoundTime += amount;
        if (OnTimeIncrease != null)
            OnTimeIncrease();
    }

    public void PlayMoneySound()
    {
        _moneySound.Play();
    }

    private void Update()
    {
    }

    public void PlayBombSound(float pitch = 1)
    {
        _bombSound.pitch = pitch;
        _bombSound.Play();
    }

    public void OnAllAssetsLoaded()
    {
        // Copying the event to a local first means a handler removed between the check and the
        // call cannot make it call null.
        Action action = AllAssetsLoaded;
        if (action != null) action();
    }
}
