/*
 * Runs one driving session as a single component that handles a train's speed, its stops, its
 * missions and the screen overlay around it. Start loads the selected train's upgrades from
 * PlayerPrefs, sets the throttle cap and marks three random pickup stops. Update redraws the HUD
 * every frame from PlayerPrefs and the mission counters. Trigger callbacks notice when the train
 * halts fully inside a stop, and the door button then switches the shared GAME_State between
 * carrying and not carrying passengers, choosing a destination and one of four mission types. Each
 * mission is a one-second coroutine that restarts itself until it fails or CurrentMissionType
 * changes, and many coroutines depend on Time.timeScale, which several panels set to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using SWS;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Shared phase string. Start sets it to NOT_HAVING_PASSENGERS. Opening the doors at a pickup
	/// sets HAVING_PASSENGERS, and a delivery, a failed mission or leaving the mission sets it
	/// back. Because it is static it keeps its value across a scene load until Start writes it
	/// again.
	/// </summary>
	public static string GAME_State = "INIT";

    /// <summary>
    /// Indexed by SelectedTrain minus one. Start activates the one model that matches the saved
    /// train, 1 to 3, and leaves the other two as they are.
    /// </summary>
    public GameObject[] TrainModels;
    /// <summary>
    /// Enabled when the train enters a DeadEnd trigger, at the same moment the explosion sound
    /// plays.
    /// </summary>
    public GameObject TrainExplosionGO;

    #region CameraChangeVars

    /// <summary>
    /// Next camera preset to apply, cycling 1, 2, 3. Btn_CameraChange_Pressed applies the preset
    /// for the current value and then advances it. Because Start calls that method once, play
    /// begins with preset 1 placed and the counter already at 2.
    /// </summary>
    private int CurrentCameraPosition = 1;
    public GameObject MainCamera;
    /// <summary>
    /// Alternate cameras that GGMainCameraForTutorialCO swaps in for MainCamera. RandomizeRainCO
    /// also keeps their skyboxes in step with the main camera's.
    /// </summary>
    public GameObject GGMainCameraForTutorial;
    public GameObject GGMainCameraForTutorial2;

    #endregion

    #region SkyboxChangeVars

    public GameObject DirectionalLight;
    /// <summary>
    /// Skyboxes chosen by RandomizeRainCO: the Day pair when LocationNumber is 1, the Night pair
    /// when it is 2. The "2" variant of each pair is used while RainGO is active.
    /// </summary>
    public Material DaySkybox;
    public Material Day2Skybox;
    public Material NightSkybox;
    public Material Night2Skybox;
    /// <summary>
    /// Camera enabled by Btn_OpenDoors_Pressed and turned off again 5 seconds later by
    /// StopPassengersAnimationCO.
    /// </summary>
    public GameObject MainCameraPassengersAnimation;

    #endregion

    #region HeadLightsVars

    /// <summary>
    /// Only the first three entries are switched, and all three are switched together by
    /// Btn_HeadLight_Pressed.
    /// </summary>
    public GameObject[] HeadLights;
    /// <summary>
    /// Tracks whether the headlights are on, so each button press flips both the lights and the
    /// button sprite.
    /// </summary>
    private bool HeadLightsBool = false;

    #endregion

    #region DoorsOpenCloseVars

    /// <summary>
    /// Set when the doors open. It is cleared by the close button, or by OnTriggerExit when the
    /// train leaves a stop with the doors still open.
    /// </summary>
    private bool DoorsOpenCloseBool = false;

    #endregion

    #region PauseMenuVars

    public GameObject Btn_OpenDoors;
    public GameObject Btn_CloseDoors;
    /// <summary>
    /// Made interactable when passengers board and non-interactable again on delivery, failure or
    /// leaving the mission.
    /// </summary>
    public GameObject Btn_LeaveMissionPauseMenu;

    #endregion

    #region NormalMenuVars

    public GameObject Btn_HeadLights;
    public GameObject Btn_HeadLightsLock;
    /// <summary>
    /// Index 0 is shown when the lights are off and index 1 when they are on.
    /// </summary>
    public Sprite[] Btn_HeadLightsSprite;
    public GameObject Btn_InfoPanel;
    /// <summary>
    /// Index 0 is shown when the info panel is closed and index 1 when it is open.
    /// </summary>
    public Sprite[] Btn_InfoPanelSprite;
	/// <summary>
	/// Index 0 is the idle view and indices 1 to 4 belong to mission types 1 to 4. The mission code
	/// turns indices 1 to 4 off and enables either 0 or the current type.
	/// </summary>
	public GameObject[] InfoPanelMissions;
	/// <summary>
	/// Camera of the full-screen map. Its culling mask is what the Toggle_ methods edit.
	/// </summary>
	public GameObject MiniMapLarge;
	public GameObject Panel_MiniMapLarge;
	public GameObject BuiltinMiniMap_Canvas;
	/// <summary>
	/// True while the large map is open. Panel_AllPopupsCO then plays only the voice line and shows
	/// no popup.
	/// </summary>
	private bool MiniMapLargeOn = false;

	#endregion

	#region TutorialVars

	/// <summary>
	/// Tutorial pointers. The speed hand hides on the first throttle change and the brake hand
	/// hides on braking or on stopping at a stop.
	/// </summary>
	public GameObject TutorialHandSpeed;
    public GameObject TutorialHandBreak;

    #endregion

    #region RainVars

    public GameObject RainGO;

    #endregion

    /// <summary>
    /// Revealed by ReputationGotCO once the money and reputation count-up has finished.
    /// </summary>
    public GameObject Btn_OK_PanelOpenDoorsOK;

    /// <summary>
    /// Five HUD panels that are hidden while the large map is open and shown again when it closes.
    /// </summary>
    public GameObject[] FivePanels;

    #region MovingRelateVars

    /// <summary>
    /// Spline mover that carries the train. Its speed drives every speed check, the speed display
    /// and the sounds, and the Event methods change its path.
    /// </summary>
    public splineMove moveRef;
    /// <summary>
    /// Keys into WaypointManager.Paths. The Event methods pick entries by fixed index, so the order
    /// set in the inspector decides which branch each junction leads to.
    /// </summary>
    public string[] pathName;

    /// <summary>
    /// 0 means no mission. 1 is a countdown, 2 is a distance (fuel) limit, 3 is patient health and
    /// 4 is an engine failure. The type also sets the pay per passenger: 7, 9, 12 or 15.
    /// </summary>
    private int CurrentMissionType;

    #endregion

    #region TrainStopsVarsForMultipleMaterials

    /// <summary>
    /// The stop arrays are used at indices 1 to 15, matching the two-digit number in each stop's
    /// name. TrainStopsPassengers[0] is the group that walks out of the train on delivery.
    /// </summary>
    public GameObject[] TrainStops;
    public GameObject[] TrainStops2D;
    public GameObject[] TrainStopsPassengersNumber;
    public GameObject[] TrainStopsPassengers;
    public GameObject[] TrainStops_BuiltinMiniMap;
    public GameObject[] TrainStops_BuiltinMiniMap2;
    /// <summary>
    /// Index 0 is the plain look, 1 marks a pickup stop and 2 marks a destination. The same scheme
    /// holds for the 2D materials.
    /// </summary>
    public Material[] TrainStopsMats;
    public Material[] TrainStopsMats2D;
    /// <summary>
    /// Indexed directly by the number of waiting passengers, which is 1 to 5.
    /// </summary>
    public Material[] TrainStopsPassengersNumberMats;
    /// <summary>
    /// Index 0 is used for stops 1, 9 and 10, and index 1 for every other stop.
    /// </summary>
    public RuntimeAnimatorController[] TrainStopsAnimations2D;

    /// <summary>
    /// Destination stop number, drawn from 1 to 15 when passengers board.
    /// </summary>
    private int WantedTrainStop;
    /// <summary>
    /// WantedTrainStop as two characters so it can be compared with a stop name. For example, 6
    /// becomes "06" and 12 stays "12".
    /// </summary>
    private string WantedTrainStopTemp;
    /// <summary>
    /// Name of the stop the train last halted in. Characters 9 and 10 hold its two-digit number,
    /// for example "08".
    /// </summary>
    private string TrainStopName;
    /// <summary>
    /// The three pickup stops, drawn from the separate bands 1–5, 6–10 and 11–15, so no two are
    /// ever the same stop.
    /// </summary>
    private int[] WantedTrainStops = new int[3];
    /// <summary>
    /// Two-character forms of WantedTrainStops, built in OnTriggerStay for comparison with stop
    /// names.
    /// </summary>
    private string[] WantedTrainStopsTemp = new string[3];
    /// <summary>
    /// Passengers waiting at each pickup, 1 to 5, in the same order as WantedTrainStops.
    /// </summary>
    private int[] PassengersOnStops = new int[3];
    /// <summary>
    /// Passengers currently carried. It is paid out and counted down to 0 on delivery, and reduced
    /// to 0 with a reputation loss on failure.
    /// </summary>
    private int PassengersOnBoard = 0;
    /// <summary>
    /// Display count for the stop just reached, copied from PassengersOnStops. It is not the number
    /// on board.
    /// </summary>
    private int PassengersOnBoard2 = 0;

    #endregion

    #region MissionSpecificVars

    /// <summary>
    /// Seconds left in mission 1, counted down by MissionType1StartedCO.
    /// </summary>
    private int CountDownTimer = 0;

    /// <summary>
    /// Fuel range for mission 2 in world units. The HUD shows a tenth of it, so 1500 is shown as
    /// 150.
    /// </summary>
    private int DistanceMeter = 0;
    /// <summary>
    /// World distance covered since mission 2 began, summed frame by frame in Update.
    /// </summary>
    private float DistanceTravelled = 0;
    /// <summary>
    /// Position at the previous frame, used for the mission 2 distance sum.
    /// </summary>
    private Vector3 LastTrainPosition;

    /// <summary>
    /// Seconds elapsed in mission 3, counting up. The mission fails when this reaches
    /// PatientHealthCountDownTimerInt, the limit drawn at mission start.
    /// </summary>
    private float PatientHealthCountDownTimer = 0;
    private int PatientHealthCountDownTimerInt = 0;

    /// <summary>
    /// Seconds left after the mission 4 engine failure. Reaching 0 fails the mission.
    /// </summary>
    private int EmergencyStopCountDownTimer = 0;
    /// <summary>
    /// Countdown shown for mission 4 before the engine failure happens.
    /// </summary>
    private int CountDownTimer2 = 0;
    /// <summary>
    /// False during the calm first phase of mission 4 and true once the engine has failed. While
    /// true, any stop counts as the right stop.
    /// </summary>
    private bool Mission4ActuallyStarted = false;

    #endregion

    #region NamesOfCities

    /// <summary>
    /// The five city names for the saved location. Filled by FillCityNamesArray and read for the
    /// billboards and the city welcome popup.
    /// </summary>
    private string[] CityNamesTempArr;
    public TextMesh[] CityNamesTxt;
    /// <summary>
    /// Static, so its value is shared and kept across scene loads. Start sets it to 5.
    /// </summary>
    public static int CurrentCityInt = 1;

    public TextMesh[] BillBoardsCityName1Txt;
    public TextMesh[] BillBoardsCityName2Txt;
    public TextMesh[] BillBoardsCityName3Txt;
    public TextMesh[] BillBoardsCityName4Txt;
    public TextMesh[] BillBoardsCityName5Txt;

    #endregion

    #region TrainColorVairables

    /// <summary>
    /// Colour variants used by ApplyTrainColor for each train.
    /// </summary>
    public Material[] Train1Mats;
    public Material[] Train2Mats;
    public Material[] Train3Mats;
    /// <summary>
    /// The renderers whose material slots ApplyTrainColor replaces, one per train.
    /// </summary>
    public GameObject[] TrainsOnWhichMatsAreToBeApplied;

    #endregion

    #region TrainControllerVars

    /// <summary>
    /// SliderH is the steering slider: negative values steer one way and positive the other, and
    /// the Event methods read its sign. SliderV is the throttle, and Start sets its maxValue from
    /// the engine level.
    /// </summary>
    public GameObject SliderH;
    public GameObject SliderV;
    /// <summary>
    /// Image rotated by ChangeDirection to mirror the steering slider.
    /// </summary>
    public GameObject SliderHRotatingImg;
    /// <summary>
    /// While true, ChangeSpeedCO does nothing.
    /// </summary>
    private bool GameStop = false;
    /// <summary>
    /// Scratch values shared by ChangeSpeedCO and BrakePressedCO. They are recomputed on every
    /// step, so neither coroutine relies on the other's leftovers.
    /// </summary>
    private float SpeedGap;
    private float SpeedStep;
    /// <summary>
    /// Latest throttle target, rounded to one decimal. Older ChangeSpeedCO chains compare against
    /// it and stop once it changes.
    /// </summary>
    private float WantedSpeed = 0f;
    /// <summary>
    /// Stops a second brake press from starting another BrakePressedCO chain. ChangeSpeed clears
    /// it.
    /// </summary>
    private bool BrakeAlreadyApplied = false;

    #endregion

    #region UpgradesVars

    /// <summary>
    /// Upgrade levels 1 to 3 loaded for the selected train. The engine level sets the throttle cap,
    /// the accuracy level sets the speed above which junctions are ignored, and a look level of 2
    /// or more unlocks the headlights.
    /// </summary>
    private int EngineAmount = 1;
    private int AccuracyAmount = 1;
    private int LookAmount = 1;

    #endregion

    #region TrainStopDetectionVars

    /// <summary>
    /// Latched when the train halts inside a stop so the arrival logic runs once. OnTriggerExit
    /// releases it. Being static, it is shared by every instance.
    /// </summary>
    public static bool TrainStoppedOnStop = false;

    #endregion

    #region TimersVars

    /// <summary>
    /// Idle countdown lowered by 0.025 each frame. From 10 it runs out after 400 frames, and from
    /// 7.5 after 300 frames. It then shows a hint popup.
    /// </summary>
    private float TrainStoppedTimer = 10;

    #endregion

    #region TrainCollisionVars

    /// <summary>
    /// Set on a dead-end crash. Update then forces the speed to 0 every frame.
    /// </summary>
    private bool TrainCollided = false;

    #endregion

    #region GGPanelsAnimatorVariables

    /// <summary>
    /// Each panel animator uses a pair of bools named ...Out and ...In. The code sets one bool true
    /// and a coroutine resets it about 0.75 s later, so the bool works as a one-shot trigger.
    /// </summary>
    public Animator GGRightPanelAnimator;
    public Animator GGRightPanel2Animator;
    public Animator GGTopPanelAnimator;
    public Animator GGLeftPanelAnimator;
    public Animator GGBottomPanelAnimator;
    public Animator GGMenuBtn1Animator;
    public Animator GGMenuBtn2Animator;
    public Animator GGMenuBtn3Animator;
    public Animator GGMenuBtn4Animator;
    public Animator GGMenuPopupAnimator;
    public Animator GGInfoPanelAnimator;
    public Animator GGDriverReputationImgAnimator;
    public Animator GGInfoBtnOuterAnimator;

    #endregion

    #region ScreenOverLayVars

    public Text PassengersTxt;
    public Text Passengers2Txt;
    public Text Passengers3Txt;
    public Text Passengers4Txt;
    public Text CurrentTrainStopNumberTxt;
    public Text MoneyTxt;
    public Text Money2Txt;
    public Text Money3Txt;
    public Text TotalPassengersDroppedTxt;
    public Text TotalPassengersDropped2Txt;
    public Text TotalPassengersDropped3Txt;
    public Text TotalPassengersDropped4Txt;
    public GameObject DriverReputationImg;
    public GameObject DriverReputation2Img;
    public GameObject DriverReputation3Img;
    /// <summary>
    /// Badge that DriverReputationChangingCO shows for 5 seconds after a delivery.
    /// </summary>
    public GameObject DriverReputationNumberPopupBG;
    public Text DriverReputationNumberAlways;
    public Text DriverReputationNumberPopup;
    public Text AllPopupsChangeCityName;
    public Text MoneyGotTxt;
    public Text ReputationIncreasedTxt;

    #endregion

    #region MissionIndicatorBarVar

    /// <summary>
    /// Mission bars. Update fills them so they reach about 1 when the limit is hit, and they are
    /// reset to 0 at the end of a mission.
    /// </summary>
    public Image Mission2FuelImg;
    public Image Mission3HealthImg;

    #endregion

    #region DriverLevelVars

    public Text DriverLevelTxt;
    public Text DriverLevel2Txt;
    public Text DriverLevel3Txt;

    #endregion

    #region SpeedTimerDistanceHealthTxt

    public Text SpeedTxt;
    public Text CountDownTimerTxt;
    public Text DistanceMeterTxt;
    public Text DistanceTravelledTxt;
    public Text PatientHealthCountDownTimerTxt;
    public Text EmergencyStopCountDownTimerTxt;

    #endregion

    #region PanelsShowHideVariables

    public GameObject Panel_Pause;
    public GameObject Panel_DoorsAreOpenDialog;
    public GameObject Panel_DoorsAreOpenDialog2;
    public GameObject Panel_LeaveMissionDialog;
    public GameObject Panel_Crashed;
    public GameObject[] MissionPanels;
    public GameObject Panel_Info;
    /// <summary>
    /// Fifteen popups, indices 0 to 14. The loops in this class hide all of them before showing
    /// one.
    /// </summary>
    public GameObject[] Panel_AllPopups;
    public GameObject Panel_TutorialLateBreak;
    /// <summary>
    /// Counts seconds between "Hurry up" popups once a mission's remaining time drops below 15. It
    /// fires every fifth tick and is then reset to 5.
    /// </summary>
    private int TimeIsShortPopupTimeout = 5;
    /// <summary>
    /// Values counted up on screen by MoneyGotCO and ReputationGotCO. They are display-only: the
    /// real payout goes to PlayerPrefs in Btn_OpenDoors_Pressed.
    /// </summary>
    private float MoneyGot;
    private float ReputationIncreased;
    /// <summary>
    /// Keeps the late-brake tutorial panel from reopening for 20 seconds after it appears.
    /// </summary>
    private bool BoolPanel_TutorialLateBreakBool = false;

    #endregion

    #region SoundEffectsVars

    public AudioSource HornAS;
    /// <summary>
    /// Blocks a new horn sound for 1.5 seconds after one starts.
    /// </summary>
    private bool HornSound = false;
    public AudioSource BrakeAS;
    public AudioSource TrainMovingAS;
    public AudioSource CityCrowdAS;
    public AudioSource ToggleEnableAS;
    public AudioSource ToggleDisableAS;
    public AudioSource MiniMapClick1AS;
    public AudioSource MiniMapClick2AS;
    public AudioSource DoorOpenClose;
    /// <summary>
    /// Tracks whether the moving-train loop is playing, so Update starts and stops it once per
    /// change instead of every frame.
    /// </summary>
    private bool TrainMovingSound = false;
    public AudioSource BGMusicAS;
    public AudioSource PanelDisplayAS;
    public AudioSource PanelDisplay2AS;
    public AudioSource TrainExplosionAS;
    public AudioSource CoinCollectAS;
    public AudioSource RainAS;

    #endregion

    #region TextToVocieVars

    /// <summary>
    /// Passed to every EasyTTSUtil.SpeechAdd call. The Toggle_Voice, Toggle_Pitch and Toggle_Rate
    /// methods switch each between 0.99 and 0.01.
    /// </summary>
    private float VoiceVol = 0.99f;
    private float Pitch = 0.9f;
    private float Rate = 0.5f;

    #endregion

    #region MiscVar

    /// <summary>
    /// Working copy of the steering image's rotation, edited and written back by ChangeDirection.
    /// </summary>
    Quaternion SteeringImgRotation;

    #endregion

    #region AdmobMethods

    /// <summary>
    /// Located in Start with FindObjectOfType. ShowAd is called on it after crashes, pauses,
    /// failures and deliveries.
    /// </summary>
    private GoogleMobileAdsDemoScript AdsGO;

    #endregion

    #region AndroidMethods

    /// <summary>
    /// Sets up the session. The order matters: GAME_State must be set before the pickup loop checks
    /// it, and the stop arrays must be filled before markers are applied. It also starts the
    /// long-running coroutines for the intro hint, city names and the rain cycle.
    /// </summary>
    void Start()
    {
        // Must come before the loop below, whose check on this value is what lets the pickup
        // markers be drawn.
        GAME_State = "NOT_HAVING_PASSENGERS";
        // Recolours the selected train from the saved look level and colour before play starts.
        ApplyTrainColor();
        // Places the camera at preset 1 and advances the counter to 2.
        Btn_CameraChange_Pressed();
        CurrentCityInt = 5;
        // Tutorial progress. 0 and 1 are the two tutorial missions, and each successful delivery
        // adds 1. Any value below 2 is reset to 0 here, so an interrupted tutorial starts over.
        if (PlayerPrefs.GetInt("FirstTimePlay") < 2)
        {
            PlayerPrefs.SetInt("FirstTimePlay", 0);
        }
        // SelectedTrain chooses the model, the upgrade keys and the throttle cap. Train 1 caps at
        // 30, 40 or 50, train 2 at 45, 55 or 65, and train 3 at 60, 70 or 80 for engine levels 1
        // to 3.
        if(GetTrainNameInt() == 1)
        {
            TrainModels[0].SetActive(true);
            EngineAmount = PlayerPrefs.GetInt("Train1Engine");
            AccuracyAmount = PlayerPrefs.GetInt("Train1Accuracy");
            LookAmount = PlayerPrefs.GetInt("Train1Look");
            // A look level of 2 or more removes the headlight lock. Btn_HeadLight_Pressed checks
            // the same level before switching.
            if (PlayerPrefs.GetInt("Train1Look") >= 2)
            {
                Btn_HeadLightsLock.SetActive(false);
            }
            // With an engine level outside 1 to 3, none of the branches below runs and the slider
            // keeps its maxValue from the inspector.
            if (EngineAmount == 1)
                SliderV.GetComponent<Slider>().maxValue = 30;
            else if(EngineAmount == 2)
                SliderV.GetComponent<Slider>().maxValue = 40;
            else if (EngineAmount == 3)
                SliderV.GetComponent<Slider>().maxValue = 50;
        }
        else if (GetTrainNameInt() == 2)
        {
            TrainModels[1].SetActive(true);
            EngineAmount = PlayerPrefs.GetInt("Train2Engine");
            AccuracyAmount = PlayerPrefs.GetInt("Train2Accuracy");
            LookAmount = PlayerPrefs.GetInt("Train2Look");
            if (PlayerPrefs.GetInt("Train2Look") >= 2)
            {
                Btn_HeadLightsLock.SetActive(false);
            }
            if (EngineAmount == 1)
                SliderV.GetComponent<Slider>().maxValue = 45;
            else if (EngineAmount == 2)
                SliderV.GetComponent<Slider>().maxValue = 55;
            else if (EngineAmount == 3)
                SliderV.GetComponent<Slider>().maxValue = 65;
        }
        else if (GetTrainNameInt() == 3)
        {
            TrainModels[2].SetActive(true);
            EngineAmount = PlayerPrefs.GetInt("Train3Engine");
            AccuracyAmount = PlayerPrefs.GetInt("Train3Accuracy");
            LookAmount = PlayerPrefs.GetInt("Train3Look");
            if (PlayerPrefs.GetInt("Train3Look") >= 2)
            {
                Btn_HeadLightsLock.SetActive(false);
            }
            if (EngineAmount == 1)
                SliderV.GetComponent<Slider>().maxValue = 60;
            else if (EngineAmount == 2)
                SliderV.GetComponent<Slider>().maxValue = 70;
            else if (EngineAmount == 3)
                SliderV.GetComponent<Slider>().maxValue = 80;
        }
        // Random.Range with int bounds excludes the upper bound, so these draw one stop from each
        // of 1–5, 6–10 and 11–15.
        WantedTrainStops[0] = UnityEngine.Random.Range(1, 6);
        WantedTrainStops[1] = UnityEngine.Random.Range(6, 11);
        WantedTrainStops[2] = UnityEngine.Random.Range(11, 16);
        // The first tutorial round forces the middle pickup to stop 8, which is the stop number
        // OnTriggerStay watches for to start the first tutorial camera.
        if(PlayerPrefs.GetInt("FirstTimePlay") == 0)
        {
            WantedTrainStops[1] = 8;
            TutorialHandSpeed.SetActive(true);
        }
        // Between 1 and 5 passengers per stop. Each count also indexes
        // TrainStopsPassengersNumberMats.
        PassengersOnStops[0] = UnityEngine.Random.Range(1, 6);
        PassengersOnStops[1] = UnityEngine.Random.Range(1, 6);
        PassengersOnStops[2] = UnityEngine.Random.Range(1, 6);
        Debug.Log("Stops: " + WantedTrainStops[0] + "(" + PassengersOnStops[0] + "), " + WantedTrainStops[1] + "(" + PassengersOnStops[1] + "), " + WantedTrainStops[2] + "(" + PassengersOnStops[2] + ")");
        // Marks each pickup: the pickup material, layer 17 (the layer that Toggle_SourceDestStops
        // shows or hides on the large map), a visible built-in minimap marker, the passenger count
        // sign and a pulse animation.
        for (int t = 0; t < 3; t++)
        {
            if (GAME_State == "NOT_HAVING_PASSENGERS")
            {
                TrainStops[WantedTrainStops[t]].GetComponent<Renderer>().material = TrainStopsMats[1];
                TrainStops2D[WantedTrainStops[t]].GetComponent<Renderer>().material = TrainStopsMats2D[1];
                TrainStops2D[WantedTrainStops[t]].gameObject.layer = 17;
                // Size 15 with off-screen size 10 makes the marker visible. Setting all three
                // values to 0 and OffScreen to false, as done elsewhere, hides it.
                TrainStops_BuiltinMiniMap[WantedTrainStops[t]].GetComponent<bl_MiniMapItem>().Size = 15;
                TrainStops_BuiltinMiniMap[WantedTrainStops[t]].GetComponent<bl_MiniMapItem>().OffScreen = true;
                TrainStops_BuiltinMiniMap[WantedTrainStops[t]].GetComponent<bl_MiniMapItem>().OffScreenSize = 10;
                TrainStopsPassengersNumber[WantedTrainStops[t]].SetActive(true);
                TrainStopsPassengersNumber[WantedTrainStops[t]].GetComponent<Renderer>().material = TrainStopsPassengersNumberMats[PassengersOnStops[t]];
                if (WantedTrainStops[t] == 1 || WantedTrainStops[t] == 9 || WantedTrainStops[t] == 10)
                    TrainStops2D[WantedTrainStops[t]].GetComponent<Animator>().runtimeAnimatorController = TrainStopsAnimations2D[0];
                else
                    TrainStops2D[WantedTrainStops[t]].GetComponent<Animator>().runtimeAnimatorController = TrainStopsAnimations2D[1];
            }
        }
        // Resets every panel animator bool before any coroutine starts toggling them.
        AnimationsVariablesDefaultStates();
        // City names are filled after 0.25 s. Until then CityNamesTempArr has not been assigned.
        StartCoroutine(FillCityNamesArray());
        // Hides layers 14, 15 and 16 from the large map at start. These are the layers toggled by
        // Toggle_BrokenBridges, Toggle_DeadEnds and Toggle_OtherStops, so those start switched
        // off.
        MiniMapLarge.GetComponent<Camera>().cullingMask &= ~(1 << 14);
        MiniMapLarge.GetComponent<Camera>().cullingMask &= ~(1 << 15);
        MiniMapLarge.GetComponent<Camera>().cullingMask &= ~(1 << 16);
        // The intro hint appears 1.25 s in and its voice line follows 3 s after that.
        StartCoroutine(GameStart());
        // The rain cycle runs for the whole session, since the coroutine restarts itself.
        StartCoroutine(RandomizeRainCO());
        AdsGO = FindObjectOfType<GoogleMobileAdsDemoScript>();
    }

    private IEnumerator GameStart()
    {
        yield return new WaitForSeconds(1.25f);
        Panel_AllPopups[13].SetActive(true);
        yield return new WaitForSeconds(3);
        EasyTTSUtil.SpeechAdd("Look for the blue marks on the map. And go there to get a mission.", VoiceVol, Rate, Pitch);
    }

    /// <summary>
    /// One dry and wet cycle. It waits 30–60 s, turns rain on with the "2" skybox on all five
    /// cameras, waits another 30–60 s, restores the normal skybox, then starts itself again. Any
    /// LocationNumber other than 1 or 2 changes only the rain, not the skybox.
    /// </summary>
    private IEnumerator RandomizeRainCO()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(30f, 60f));
        RainGO.SetActive(true);
        RainAS.Play();
        if (PlayerPrefs.GetInt("LocationNumber") == 1)
        {
            MainCamera.GetComponent<Skybox>().material = Day2Skybox;
            MiniMapLarge.GetComponent<Skybox>().material = Day2Skybox;
            MainCameraPassengersAnimation.GetComponent<Skybox>().material = Day2Skybox;
            GGMainCameraForTutorial.GetComponent<Skybox>().material = Day2Skybox;
            GGMainCameraForTutorial2.GetComponent<Skybox>().material = Day2Skybox;
        }
        else if (PlayerPrefs.GetInt("LocationNumber") == 2)
        {
            MainCamera.GetComponent<Skybox>().material = Night2Skybox;
            MiniMapLarge.GetComponent<Skybox>().material = Night2Skybox;
            MainCameraPassengersAnimation.GetComponent<Skybox>().material = Night2Skybox;
            GGMainCameraForTutorial.GetComponent<Skybox>().material = Night2Skybox;
            GGMainCameraForTutorial2.GetComponent<Skybox>().material = Night2Skybox;
        }
        // The float overload of Random.Range is used here, so the wait is any real number of
        // seconds between 30 and 60.
        yield return new WaitForSeconds(UnityEngine.Random.Range(30f, 60f));
        RainGO.SetActive(false);
        RainAS.Stop();
        if (PlayerPrefs.GetInt("LocationNumber") == 1)
        {
            MainCamera.GetComponent<Skybox>().material = DaySkybox;
            MiniMapLarge.GetComponent<Skybox>().material = DaySkybox;
            MainCameraPassengersAnimation.GetComponent<Skybox>().material = DaySkybox;
            GGMainCameraForTutorial.GetComponent<Skybox>().material = DaySkybox;
            GGMainCameraForTutorial2.GetComponent<Skybox>().material = DaySkybox;
        }
        else if (PlayerPrefs.GetInt("LocationNumber") == 2)
        {
            MainCamera.GetComponent<Skybox>().material = NightSkybox;
            MiniMapLarge.GetComponent<Skybox>().material = NightSkybox;
            MainCameraPassengersAnimation.GetComponent<Skybox>().material = NightSkybox;
            GGMainCameraForTutorial.GetComponent<Skybox>().material = NightSkybox;
            GGMainCameraForTutorial2.GetComponent<Skybox>().material = NightSkybox;
        }
        // Chains a fresh cycle. The chain ends only when the coroutine is stopped, for example
        // when this object is destroyed.
        StartCoroutine(RandomizeRainCO());
    }

    /// <summary>
    /// Runs every frame. It redraws the HUD from PlayerPrefs and the counters, advances the mission
    /// 2 distance, manages the engine sound and the idle hint timer, reacts to city changes and
    /// crashes, and opens the pause menu on Escape.
    /// </summary>
    void Update()
    {
        PassengersTxt.text = "" + PassengersOnBoard;
        Passengers3Txt.text = "" + PassengersOnBoard;
        Passengers4Txt.text = "" + PassengersOnBoard;
        Passengers2Txt.text = "" + PassengersOnBoard2;
        // The money is printed with ".00" appended. A saved value of 127 shows as "$127.00", but a
        // fractional value would print its own decimals before the suffix.
        MoneyTxt.text = "$" + PlayerPrefs.GetFloat("MyMoney") + ".00";
        Money2Txt.text = "$" + PlayerPrefs.GetFloat("MyMoney") + ".00";
        Money3Txt.text = "$" + PlayerPrefs.GetFloat("MyMoney") + ".00";
        TotalPassengersDroppedTxt.text = "" + PlayerPrefs.GetInt("PassengersDroppedSuccessfully");
        TotalPassengersDropped2Txt.text = "" + PlayerPrefs.GetInt("PassengersDroppedSuccessfully");
        TotalPassengersDropped3Txt.text = "" + PlayerPrefs.GetInt("PassengersDroppedSuccessfully");
        TotalPassengersDropped4Txt.text = "" + PlayerPrefs.GetInt("PassengersDroppedSuccessfully");
        // Reputation is kept between 0 and about 1, which maps straight onto Image.fillAmount.
        DriverReputationImg.GetComponent<Image>().fillAmount = PlayerPrefs.GetFloat("DriverReputation");
        DriverReputation2Img.GetComponent<Image>().fillAmount = PlayerPrefs.GetFloat("DriverReputation");
        DriverReputation3Img.GetComponent<Image>().fillAmount = PlayerPrefs.GetFloat("DriverReputation");
        // Shows only the first decimal digit. For example, 0.35 is formatted as "0.350", and
        // Substring(2, 1) returns "3". A value of 1 gives "1.000" and shows "0".
        DriverReputationNumberAlways.text = "" + Math.Round(PlayerPrefs.GetFloat("DriverReputation"), 3).ToString("0.000").Substring(2, 1);
        SpeedTxt.text = "" + moveRef.speed;
        DriverLevelTxt.text = "" + PlayerPrefs.GetInt("DriverLevel");
        DriverLevel2Txt.text = "" + PlayerPrefs.GetInt("DriverLevel");
        DriverLevel3Txt.text = "" + PlayerPrefs.GetInt("DriverLevel");
        MoneyGotTxt.text = "+" + MoneyGot;
        ReputationIncreasedTxt.text = "+" + ReputationIncreased;
        CountDownTimerTxt.text = "" + CountDownTimer;
        // Mission 4 reuses the same text for its pre-failure countdown.
        if (CurrentMissionType == 4)
            CountDownTimerTxt.text = "" + CountDownTimer2;
        // Integer division: a range of 1500 shows as 150. The distance travelled below is divided
        // the same way but keeps one decimal, so 1234.56 shows as 123.5.
        DistanceMeterTxt.text = "" + (DistanceMeter / 10);
        DistanceTravelledTxt.text = "" + Math.Round(DistanceTravelled / 10, 1);
        PatientHealthCountDownTimerTxt.text = "" + PatientHealthCountDownTimer;
        EmergencyStopCountDownTimerTxt.text = "" + EmergencyStopCountDownTimer;
        // TrainStopName stays null until the train first halts in a stop, so the stop number is
        // not drawn before then.
        if (TrainStopName != string.Empty && TrainStopName != null)
            CurrentTrainStopNumberTxt.text = TrainStopName.Substring(9, 2);
        // The divisors are tuned so the bar reaches about 1 at the limit. For example, with a
        // 180-second limit, 180/32000 × 180 ≈ 1.01, and 300/90000 × 300 = 1. Image.fillAmount
        // clamps any value above 1.
        if (CurrentMissionType == 3)
        {
            if (PatientHealthCountDownTimerInt == 180)
                Mission3HealthImg.fillAmount = (PatientHealthCountDownTimer / 32000) * PatientHealthCountDownTimerInt;
            else if (PatientHealthCountDownTimerInt == 240)
                Mission3HealthImg.fillAmount = (PatientHealthCountDownTimer / 57000) * PatientHealthCountDownTimerInt;
            else if (PatientHealthCountDownTimerInt == 300)
                Mission3HealthImg.fillAmount = (PatientHealthCountDownTimer / 90000) * PatientHealthCountDownTimerInt;
            else if (PatientHealthCountDownTimerInt == 360)
                Mission3HealthImg.fillAmount = (PatientHealthCountDownTimer / 129000) * PatientHealthCountDownTimerInt;
        }
        if (CurrentMissionType == 2)
        {
            // Adds this frame's movement. LastTrainPosition must be set when the mission starts,
            // or the first frame would add the distance from an old position.
            DistanceTravelled += Vector3.Distance(transform.position, LastTrainPosition);
            LastTrainPosition = transform.position;
            // Same scaling idea as the health bar. At a range of 1000 the fill is
            // travelled/1000000 × 1000, which equals travelled/1000 and reaches 1 exactly at the
            // limit.
            if (DistanceMeter == 1000)
                Mission2FuelImg.fillAmount = (DistanceTravelled / 1000000) * DistanceMeter;
            if (DistanceMeter == 1500)
                Mission2FuelImg.fillAmount = (DistanceTravelled / 2200000) * DistanceMeter;
            if (DistanceMeter == 2000)
                Mission2FuelImg.fillAmount = (DistanceTravelled / 4000000) * DistanceMeter;
            if (DistanceMeter == 2500)
                Mission2FuelImg.fillAmount = (DistanceTravelled / 6200000) * DistanceMeter;
            // Running out of range counts as running out of fuel. MissionFailed(2) shows the
            // out-of-fuel popup.
            if(DistanceTravelled >= DistanceMeter)
                {
                Debug.Log("Distance limit reached. Mission Failed!");
                // Cleared before MissionFailed so the check does not fire again on the next frame.
                DistanceMeter = 0;
                DistanceTravelled = 0;
                MissionFailed(2);
            }
        }
        // Hysteresis: the loop starts above 0.5 but stops only when the speed is exactly 0, so
        // speeds in between keep whatever state the sound is already in.
        if (moveRef.speed > 0.5 && !TrainMovingSound){
            TrainMovingAS.Play();
            TrainMovingSound = true;
        }
        else if (moveRef.speed == 0 && TrainMovingSound){
            TrainMovingAS.Stop();
            TrainMovingSound = false;
        }
        // Counts down only while the train is nearly still (below 0.1) and time is running. The
        // step is per frame, not per second.
        if (moveRef.speed < 0.1 && TrainStoppedTimer > 0 && Time.timeScale > 0 && moveRef.speed != 0.0001f){
            TrainStoppedTimer -= 0.025f;
        }
        else if (moveRef.speed >= 0.1 || Time.timeScale < 1) {
            TrainStoppedTimer = 10;
            if (CurrentMissionType != 0)
                TrainStoppedTimer = 7.5f;
            Panel_AllPopups[0].SetActive(false);
            Panel_AllPopups[14].SetActive(false);
        }
        // The start hint, popup 13, goes away once the train moves faster than 1.
        if (moveRef.speed > 1)
            Panel_AllPopups[13].SetActive(false);
        // While the start hint is still up, the idle hint waits. Otherwise the timer is rearmed
        // and popup 0 is shown (no mission) or popup 14 (during a mission).
        if (TrainStoppedTimer <= 0 && !Panel_AllPopups[13].activeSelf){
            TrainStoppedTimer = 10;
            if (CurrentMissionType != 0)
                TrainStoppedTimer = 7.5f;
            StartCoroutine(Panel_AllPopupsCO(0, string.Empty));
        }
        // EnteringNewCity.CityChange is a flag set elsewhere. Clearing it here makes the welcome
        // popup show once per change.
        if (EnteringNewCity.CityChange)
        {
            EnteringNewCity.CityChange = false;
            StartCoroutine(Panel_AllPopupsCO(10, string.Empty));
        }
        // Holds the spline speed at 0 every frame after a crash, overriding any throttle input.
        if (TrainCollided)
            moveRef.ChangeSpeed(0);
        // Escape repeats Btn_Pause_Pressed without the ad. The activeSelf check stops a held key
        // from restarting it each frame.
        if (Input.GetKey(KeyCode.Escape) && !Panel_Pause.activeSelf)
        {
            PanelDisplayAS.Play();
            GGRightPanelAnimator.SetBool("GGRightPanelOut", true);
            GGTopPanelAnimator.SetBool("GGTopPanelOut", true);
            GGBottomPanelAnimator.SetBool("GGBottomPanelOut", true);
            GGLeftPanelAnimator.SetBool("GGLeftPanelOut", true);
            GGRightPanel2Animator.SetBool("GGRightPanel2Out", true);
            Panel_Pause.SetActive(true);
            for (int t = 0; t < 15; t++)
            {
                Panel_AllPopups[t].SetActive(false);
            }
            StartCoroutine(Btn_Pause_PressedCO());
        }
    }

    /// <summary>
    /// Shows popup n and speaks its line. 0 is the idle hint, 1 to 4 are the mission briefings (the
    /// "wait" string adds 13 s before the usual 2 s), 5 is success, 6 to 9 are failures shown over
    /// the shared frame popup 10, 10 welcomes a city through popup 12, and 11 is "Hurry up". While
    /// the large map or the delivery dialog is open, only the voice line plays.
    /// </summary>
    private IEnumerator Panel_AllPopupsCO(int n, string str)
    {
        // Yielding WaitForSeconds(0) still resumes on a later frame, so the popup change happens
        // after the current frame's work.
        yield return new WaitForSeconds(0);
        // Hides all fifteen popups, so a new popup replaces any that is still visible.
        for(int i=0;i<15;i++)
            Panel_AllPopups[i].SetActive(false);
        if(!MiniMapLargeOn && !Panel_DoorsAreOpenDialog2.activeSelf)
        {
            switch (n)
            {
                case 0:
                    PanelDisplayAS.Play();
                    // With no mission the hint points to the pickup markers. During a mission
                    // popup 14 is shown instead.
                    if(CurrentMissionType == 0)
                    {
                        Panel_AllPopups[0].SetActive(true);
                        EasyTTSUtil.SpeechAdd("Look for the blue marks on the map. And go there to get a mission.", VoiceVol, Rate, Pitch);
                    }
                    else
                    {
                        EasyTTSUtil.SpeechAdd("Time is ticking. Hurry up!", VoiceVol, Rate, Pitch);
                        Panel_AllPopups[14].SetActive(true);
                    }
                    break;
                case 1:
                    // Briefings wait 2 s, or 15 s with "wait", show for 3 s and then hide. "wait"
                    // is passed while FirstTimePlay is below 2.
                    if (str == "wait")
                        yield return new WaitForSeconds(13);
                    yield return new WaitForSeconds(2);
                    PanelDisplayAS.Play();
                    Panel_AllPopups[1].SetActive(true);
                    EasyTTSUtil.SpeechAdd("Drop the passengers to station number " + WantedTrainStop, VoiceVol, Rate, Pitch);
                    yield return new WaitForSeconds(3);
                    Panel_AllPopups[1].SetActive(false);
                    break;
                case 2:
                    if (str == "wait")
                        yield return new WaitForSeconds(13);
                    yield return new WaitForSeconds(2);
                    PanelDisplayAS.Play();
                    Panel_AllPopups[2].SetActive(true);
                    EasyTTSUtil.SpeechAdd("Drop the passengers to station number " + WantedTrainStop + ". But remember, you are low on fuel.", VoiceVol, Rate, Pitch);
                    yield return new WaitForSeconds(3);
                    Panel_AllPopups[2].SetActive(false);
                    break;
                case 3:
                    if (str == "wait")
                        yield return new WaitForSeconds(13);
                    yield return new WaitForSeconds(2);
                    PanelDisplayAS.Play();
                    Panel_AllPopups[3].SetActive(true);
                    EasyTTSUtil.SpeechAdd("You have patients on your train. Drop them to station number " + WantedTrainStop, VoiceVol, Rate, Pitch);
                    yield return new WaitForSeconds(3);
                    Panel_AllPopups[3].SetActive(false);
                    break;
                case 4:
                    if (str == "wait")
                        yield return new WaitForSeconds(13);
                    yield return new WaitForSeconds(2);
                    PanelDisplayAS.Play();
                    Panel_AllPopups[4].SetActive(true);
                    EasyTTSUtil.SpeechAdd("Train engine is damaged. Goto the nearest station immediately.", VoiceVol, Rate, Pitch);
                    yield return new WaitForSeconds(3);
                    Panel_AllPopups[4].SetActive(false);
                    break;
                case 5:
                    // Success shows for 5 s with no voice here. Btn_OpenDoors_Pressed speaks the
                    // success line itself.
                    PanelDisplayAS.Play();
                    Panel_AllPopups[5].SetActive(true);
                    yield return new WaitForSeconds(5);
                    Panel_AllPopups[5].SetActive(false);
                    break;
                case 6:
                    // Each failure keeps the frame popup 10 and its own panel (6 for time, 7 for
                    // fuel, 8 for patient, 9 for engine) up for 6 seconds. MissionFailed passes 5
                    // plus the mission number to land on these.
                    PanelDisplayAS.Play();
                    Panel_AllPopups[10].SetActive(true);
                    Panel_AllPopups[6].SetActive(true);
                    EasyTTSUtil.SpeechAdd("Mission failed. Drive fast next time.", VoiceVol, Rate, Pitch);
                    yield return new WaitForSeconds(6);
                    Panel_AllPopups[10].SetActive(false);
                    Panel_AllPopups[6].SetActive(false);
                    break;
                case 7:
                    PanelDisplayAS.Play();
                    Panel_AllPopups[10].SetActive(true);
                    Panel_AllPopups[7].SetActive(true);
                    EasyTTSUtil.SpeechAdd("Mission failed. You are out of fuel.", VoiceVol, Rate, Pitch);
                    yield return new WaitForSeconds(6);
                    Panel_AllPopups[10].SetActive(false);
                    Panel_AllPopups[7].SetActive(false);
                    break;
                case 8:
                    PanelDisplayAS.Play();
                    Panel_AllPopups[10].SetActive(true);
                    Panel_AllPopups[8].SetActive(true);
                    EasyTTSUtil.SpeechAdd("Mission failed. Patient died due to your slow speed.", VoiceVol, Rate, Pitch);
                    yield return new WaitForSeconds(6);
                    Panel_AllPopups[10].SetActive(false);
                    Panel_AllPopups[8].SetActive(false);
                    break;
                case 9:
                    PanelDisplayAS.Play();
                    Panel_AllPopups[10].SetActive(true);
                    Panel_AllPopups[9].SetActive(true);
                    EasyTTSUtil.SpeechAdd("Mission failed. Train engine has been seized.", VoiceVol, Rate, Pitch);
                    yield return new WaitForSeconds(6);
                    Panel_AllPopups[10].SetActive(false);
                    Panel_AllPopups[9].SetActive(false);
                    break;
                case 10:
                    PanelDisplayAS.Play();
                    // The city popup is slot 12, not 10. EnteringNewCity.ThisCity values 1 to 5
                    // map to CityNamesTempArr indices 0 to 4, and any other value shows the popup
                    // with the old text.
                    Panel_AllPopups[12].SetActive(true);
                    switch (EnteringNewCity.ThisCity)
                    {
                        case 1:
                            AllPopupsChangeCityName.text = CityNamesTempArr[0];
                            EasyTTSUtil.SpeechAdd("Welcome to "+CityNamesTempArr[0], VoiceVol, Rate, Pitch);
                            break;
                        case 2:
                            AllPopupsChangeCityName.text = CityNamesTempArr[1];
                            EasyTTSUtil.SpeechAdd("Welcome to " + CityNamesTempArr[1], VoiceVol, Rate, Pitch);
                            break;
                        case 3:
                            AllPopupsChangeCityName.text = CityNamesTempArr[2];
                            EasyTTSUtil.SpeechAdd("Welcome to " + CityNamesTempArr[2], VoiceVol, Rate, Pitch);
                            break;
                        case 4:
                            AllPopupsChangeCityName.text = CityNamesTempArr[3];
                            EasyTTSUtil.SpeechAdd("Welcome to " + CityNamesTempArr[3], VoiceVol, Rate, Pitch);
                            break;
                        case 5:
                            AllPopupsChangeCityName.text = CityNamesTempArr[4];
                            EasyTTSUtil.SpeechAdd("Welcome to " + CityNamesTempArr[4], VoiceVol, Rate, Pitch);
                            break;
                    }
                    yield return new WaitForSeconds(2);
                    Panel_AllPopups[12].SetActive(false);
                    break;
                case 11:
                    PanelDisplayAS.Play();
                    // Shown for 2.5 s. The mission coroutines request it at most every fifth
                    // second once less than 15 s remain.
                    Panel_AllPopups[11].SetActive(true);
                    EasyTTSUtil.SpeechAdd("Hurry up!", VoiceVol, Rate, Pitch);
                    yield return new WaitForSeconds(2.5f);
                    Panel_AllPopups[11].SetActive(false);
                    break;
            }
        }
        else if(MiniMapLargeOn || Panel_DoorsAreOpenDialog2.activeSelf)
        {
            switch (n)
            {
                case 0:
                    if (CurrentMissionType == 0)
                    {
                        EasyTTSUtil.SpeechAdd("Look for the blue marks on the map. And go there to get a mission.", VoiceVol, Rate, Pitch);
                    }
                    else
                    {
                        EasyTTSUtil.SpeechAdd("Time is ticking. Hurry up!", VoiceVol, Rate, Pitch);
                    }
                    break;
                case 1:
                    if (str == "wait")
                        yield return new WaitForSeconds(13);
                    yield return new WaitForSeconds(2);
                    EasyTTSUtil.SpeechAdd("Drop the passengers to station number " + WantedTrainStop, VoiceVol, Rate, Pitch);
                    break;
                case 2:
                    if (str == "wait")
                        yield return new WaitForSeconds(13);
                    yield return new WaitForSeconds(2);
                    EasyTTSUtil.SpeechAdd("Drop the passengers to station number " + WantedTrainStop + ". But remember, you are low on fuel.", VoiceVol, Rate, Pitch);
                    break;
                case 3:
                    if (str == "wait")
                        yield return new WaitForSeconds(13);
                    yield return new WaitForSeconds(2);
                    EasyTTSUtil.SpeechAdd("You have patients on your train. Drop them to station number " + WantedTrainStop, VoiceVol, Rate, Pitch);
                    break;
                case 4:
                    if (str == "wait")
                        yield return new WaitForSeconds(13);
                    yield return new WaitForSeconds(2);
                    EasyTTSUtil.SpeechAdd("Train engine is damaged. Goto the nearest station immediately.", VoiceVol, Rate, Pitch);
                    break;
                case 5:
                    break;
                case 6:
                    EasyTTSUtil.SpeechAdd("Mission failed. Drive fast next time.", VoiceVol, Rate, Pitch);
                    break;
                case 7:
                    EasyTTSUtil.SpeechAdd("Mission failed. You are out of fuel.", VoiceVol, Rate, Pitch);
                    break;
                case 8:
                    EasyTTSUtil.SpeechAdd("Mission failed. Patient died due to your slow speed.", VoiceVol, Rate, Pitch);
                    break;
                case 9:
                    EasyTTSUtil.SpeechAdd("Mission failed. Train engine has been seized.", VoiceVol, Rate, Pitch);
                    break;
                case 10:
                    switch (EnteringNewCity.ThisCity)
                    {
                        case 1:
                            EasyTTSUtil.SpeechAdd("Welcome to " + CityNamesTempArr[0], VoiceVol, Rate, Pitch);
                            break;
                        case 2:
                            EasyTTSUtil.SpeechAdd("Welcome to " + CityNamesTempArr[1], VoiceVol, Rate, Pitch);
                            break;
                        case 3:
                            EasyTTSUtil.SpeechAdd("Welcome to " + CityNamesTempArr[2], VoiceVol, Rate, Pitch);
                            break;
                        case 4:
                            EasyTTSUtil.SpeechAdd("Welcome to " + CityNamesTempArr[3], VoiceVol, Rate, Pitch);
                            break;
                        case 5:
                            EasyTTSUtil.SpeechAdd("Welcome to " + CityNamesTempArr[4], VoiceVol, Rate, Pitch);
                            break;
                    }
                    break;
                case 11:
                    EasyTTSUtil.SpeechAdd("Hurry up!", VoiceVol, Rate, Pitch);
                    break;
            }
        }
    }

    /// <summary>
    /// Runs every physics step while the train overlaps a trigger. A stop counts only when the
    /// train's whole box lies inside it and the speed is below 1. The static latch then makes the
    /// arrival logic run once per stop. It either confirms a pickup or works out the reward for a
    /// delivery.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "TrainStops")
        {
            // Checking both the min and max corners of the train's box requires the whole box to
            // be inside the stop, not just touching it.
            if (other.bounds.Contains(gameObject.GetComponent<BoxCollider>().bounds.min))
                if (other.bounds.Contains(gameObject.GetComponent<BoxCollider>().bounds.max))
                    if(moveRef.speed < 1)
                    {
                        TutorialHandBreak.SetActive(false);
                        Panel_AllPopups[11].SetActive(false);
                        // Saved for the door button and the HUD, which read the stop number from
                        // characters 9 and 10.
                        TrainStopName = other.gameObject.name;
                        // Latch: only the first qualifying frame runs the logic below, until
                        // OnTriggerExit clears it.
                        if (TrainStoppedOnStop != true)
                        {
                            TrainStoppedOnStop = true;
                            if (GAME_State == "NOT_HAVING_PASSENGERS")
                            {
                                // Tutorial camera cues. Stop 08 is the forced pickup of the first
                                // tutorial round and 01 is the forced pickup of the second.
                                if (PlayerPrefs.GetInt("FirstTimePlay") < 2 && TrainStopName.Substring(9, 2) == "08")
                                    StartCoroutine(GGMainCameraForTutorialCO(1));
                                if (PlayerPrefs.GetInt("FirstTimePlay") < 2 && TrainStopName.Substring(9, 2) == "01")
                                        StartCoroutine(GGMainCameraForTutorialCO(2));
                                // Pads the pickup numbers to two characters, for example 3 becomes
                                // "03", so they compare equal to the name slice.
                                for (int u = 0; u < 3; u++)
                                {
                                    if (WantedTrainStops[u] < 10)
                                        WantedTrainStopsTemp[u] = "0" + WantedTrainStops[u];
                                    else
                                        WantedTrainStopsTemp[u] = string.Empty + WantedTrainStops[u];
                                }
                                // Stopping at a stop that is not a pickup only logs the wrong stop
                                // and does nothing else.
                                if ((TrainStopName.Substring(9, 2) == WantedTrainStopsTemp[0]) || (TrainStopName.Substring(9, 2) == WantedTrainStopsTemp[1]) || (TrainStopName.Substring(9, 2) == WantedTrainStopsTemp[2]))
                                {
                                    Debug.Log("Train Stopped on RIGHT Stop");
                                    DoorOpenClose.Play();
                                    // Only sets the on-screen count. The passengers are actually
                                    // added when the doors open.
                                    if (TrainStopName.Substring(9, 2) == WantedTrainStopsTemp[0])
                                        PassengersOnBoard2 = PassengersOnStops[0];
                                    else if(TrainStopName.Substring(9, 2) == WantedTrainStopsTemp[1])
                                        PassengersOnBoard2 = PassengersOnStops[1];
                                    else if (TrainStopName.Substring(9, 2) == WantedTrainStopsTemp[2])
                                        PassengersOnBoard2 = PassengersOnStops[2];
                                    // Shows the open-doors prompt and freezes time 0.75 s later,
                                    // until the player presses the door button.
                                    StartCoroutine(OnTriggerStayCO(1,0,0));
                                }
                                else
                                {
                                    Debug.Log("Train Stopped on WRONG Stop");
                                }
                            }
                            else if (GAME_State == "HAVING_PASSENGERS")
                            {
                                // Same two-character padding for the destination, for example 9
                                // becomes "09".
                                if (WantedTrainStop < 10)
                                    WantedTrainStopTemp = "0" + WantedTrainStop;
                                else
                                    WantedTrainStopTemp = string.Empty + WantedTrainStop;
                                if (TrainStopName.Substring(9, 2) == WantedTrainStopTemp)
                                {
                                    Debug.Log("Train Stopped on RIGHT Stop");

                                    DoorOpenClose.Play();

                                    // The display counters start from zero so the count-up shows
                                    // only this delivery.
                                    MoneyGot = 0;
                                    ReputationIncreased = 0;

                                    float MoneyGotTemp = 0, ReputationIncreasedTemp = 0;
                                    // Works out the reward preview. For example, 3 passengers on
                                    // mission 2 gives 3 × 9 = 27 money and 3 × 0.05 = 0.15
                                    // reputation. The real payout uses the same rates in
                                    // Btn_OpenDoors_Pressed.
                                    for (int i = PassengersOnBoard; i > 0; i--)
                                    {
                                        if (CurrentMissionType == 1)
                                            MoneyGotTemp += 7f;
                                        else if (CurrentMissionType == 2)
                                            MoneyGotTemp += 9f;
                                        else if (CurrentMissionType == 3)
                                            MoneyGotTemp += 12f;
                                        else if (CurrentMissionType == 4)
                                            MoneyGotTemp += 15f;
                                        ReputationIncreasedTemp += 0.05f;
                                    }

                                    if (TrainStopName.Substring(9, 2) == WantedTrainStopsTemp[0])
                                        PassengersOnBoard2 = PassengersOnStops[0];
                                    else if (TrainStopName.Substring(9, 2) == WantedTrainStopsTemp[1])
                                        PassengersOnBoard2 = PassengersOnStops[1];
                                    else if (TrainStopName.Substring(9, 2) == WantedTrainStopsTemp[2])
                                        PassengersOnBoard2 = PassengersOnStops[2];

                                    // Starts the delivery sequence: mission panels reset, the
                                    // dialog opens and the reward count-up runs.
                                    StartCoroutine(OnTriggerStayCO(2,MoneyGotTemp,ReputationIncreasedTemp));
                                }
                                else
                                {
                                    // Once the engine has failed in mission 4, any stop counts as
                                    // a delivery. The reward is computed exactly as for the real
                                    // destination.
                                    if (CurrentMissionType == 4 && Mission4ActuallyStarted)
                                    {
                                        Debug.Log("Train Stopped on RIGHT Stop. Thanks God! Train survived.");

                                        DoorOpenClose.Play();

                                        MoneyGot = 0;
                                        ReputationIncreased = 0;

                                        float MoneyGotTemp = 0, ReputationIncreasedTemp = 0;
                                        for (int i = PassengersOnBoard; i > 0; i--)
                                        {
                                            if (CurrentMissionType == 1)
                                                MoneyGotTemp += 7f;
                                            else if (CurrentMissionType == 2)
                                                MoneyGotTemp += 9f;
                                            else if (CurrentMissionType == 3)
                                                MoneyGotTemp += 12f;
                                            else if (CurrentMissionType == 4)
                                                MoneyGotTemp += 15f;
                                            ReputationIncreasedTemp += 0.05f;
                                        }

                                        if (TrainStopName.Substring(9, 2) == WantedTrainStopsTemp[0])
                                            PassengersOnBoard2 = PassengersOnStops[0];
                                        else if (TrainStopName.Substring(9, 2) == WantedTrainStopsTemp[1])
                                            PassengersOnBoard2 = PassengersOnStops[1];
                                        else if (TrainStopName.Substring(9, 2) == WantedTrainStopsTemp[2])
                                            PassengersOnBoard2 = PassengersOnStops[2];

                                        StartCoroutine(OnTriggerStayCO(2, MoneyGotTemp, ReputationIncreasedTemp));
                                    }
                                    else
                                        Debug.Log("Train Stopped on WRONG Stop");
                                }
                            }
                        }
                    }
        }
        // Second tutorial brake zone. Halting fully inside it during the tutorial shows the
        // late-brake panel at most once every 20 seconds.
        if (other.gameObject.tag == "ColliderForTutorialBrk2")
        {
            if (other.bounds.Contains(gameObject.GetComponent<BoxCollider>().bounds.min))
                if (other.bounds.Contains(gameObject.GetComponent<BoxCollider>().bounds.max))
                    if (moveRef.speed < 1 && PlayerPrefs.GetInt("FirstTimePlay") < 2 && BoolPanel_TutorialLateBreakBool == false)
                    {
                        Panel_TutorialLateBreak.SetActive(true);
                        BoolPanel_TutorialLateBreakBool = true;
                        StartCoroutine(Panel_TutorialLateBreakCO());
                    }
        }
    }

    /// <summary>
    /// Arrival sequences. 1 is a pickup: the dialog is shown, then time freezes after 0.75 s. 2 is
    /// a delivery: the HUD panels slide out, the idle mission panels are restored, the delivery
    /// dialog opens and the count-up starts, and the Out bools are released 0.25 s later.
    /// </summary>
    private IEnumerator OnTriggerStayCO(int num, float MoneyGotTemp, float ReputationIncreasedTemp)
    { 
        if (num == 1)
        {
            Panel_DoorsAreOpenDialog.SetActive(true);
            yield return new WaitForSeconds(0.75f);
            // Frozen only after the wait. The wait uses scaled time, so starting it after freezing
            // would stall this coroutine; Btn_OpenDoors_Pressed restores the time scale.
            Time.timeScale = 0;
        }
        else if (num == 2)
        {
            GGTopPanelAnimator.SetBool("GGTopPanelOut", true);
            GGBottomPanelAnimator.SetBool("GGBottomPanelOut", true);
            GGLeftPanelAnimator.SetBool("GGLeftPanelOut", true);
            GGRightPanel2Animator.SetBool("GGRightPanel2Out", true);
            for(int i=1;i<5;i++)
            {
                MissionPanels[i].SetActive(false);
                InfoPanelMissions[i].SetActive(false);
            }
            MissionPanels[0].SetActive(true);
            InfoPanelMissions[0].SetActive(true);
            yield return new WaitForSeconds(0.25f);
            // While this dialog is open the mission timers stop ticking and popups are reduced to
            // voice.
            Panel_DoorsAreOpenDialog2.SetActive(true);
            StartCoroutine(MoneyGotCO(MoneyGotTemp,ReputationIncreasedTemp));
            yield return new WaitForSeconds(0.25f);
            GGTopPanelAnimator.SetBool("GGTopPanelOut", false);
            GGBottomPanelAnimator.SetBool("GGBottomPanelOut", false);
            GGLeftPanelAnimator.SetBool("GGLeftPanelOut", false);
            GGRightPanel2Animator.SetBool("GGRightPanel2Out", false);
        }
    }

    /// <summary>
    /// Tutorial camera tour, started at stop 08 (num 1) or 01 (num 2). The HUD slides out, and 6 s
    /// later the matching tutorial camera replaces MainCamera. Popups are cleared and the idle
    /// timer is rearmed so no hint fires during the shot. MainCamera returns after 8.5 s (num 1) or
    /// 9.5 s (num 2), and the HUD slides back in.
    /// </summary>
    private IEnumerator GGMainCameraForTutorialCO(int num)
    {
        if(num == 1)
        {
            GGTopPanelAnimator.SetBool("GGTopPanelOut", true);
            GGBottomPanelAnimator.SetBool("GGBottomPanelOut", true);
            GGLeftPanelAnimator.SetBool("GGLeftPanelOut", true);
            GGRightPanel2Animator.SetBool("GGRightPanel2Out", true);
            yield return new WaitForSeconds(6f);
            GGMainCameraForTutorial.SetActive(true);
            MainCamera.SetActive(false);
            // Releases the Out bools 0.75 s later so the slide-out plays once.
            StartCoroutine(GGMainCameraForTutorialCOCO(1));
            for (int i = 0; i < 15; i++)
                Panel_AllPopups[i].SetActive(false);
            yield return new WaitForSeconds(5f);
            for (int i = 0; i < 15; i++)
                Panel_AllPopups[i].SetActive(false);
            TrainStoppedTimer = 10;
            yield return new WaitForSeconds(3.5f);
            GGMainCameraForTutorial.SetActive(false);
            MainCamera.SetActive(true);
            TrainStoppedTimer = 10;
            GGTopPanelAnimator.SetBool("GGTopPanelIn", true);
            GGBottomPanelAnimator.SetBool("GGBottomPanelIn", true);
            GGLeftPanelAnimator.SetBool("GGLeftPanelIn", true);
            GGRightPanel2Animator.SetBool("GGRightPanel2In", true);
            // Releases the In bools 0.75 s later, matching the release above.
            StartCoroutine(GGMainCameraForTutorialCOCOCO(1));
        }
        else if(num == 2)
        {
            GGTopPanelAnimator.SetBool("GGTopPanelOut", true);
            GGBottomPanelAnimator.SetBool("GGBottomPanelOut", true);
            GGLeftPanelAnimator.SetBool("GGLeftPanelOut", true);
            GGRightPanel2Animator.SetBool("GGRightPanel2Out", true);
            yield return new WaitForSeconds(6f);
            GGMainCameraForTutorial2.SetActive(true);
            MainCamera.SetActive(false);
            StartCoroutine(GGMainCameraForTutorialCOCO(2));
            for (int i = 0; i < 15; i++)
                Panel_AllPopups[i].SetActive(false);
            yield return new WaitForSeconds(5f);
            for (int i = 0; i < 15; i++)
                Panel_AllPopups[i].SetActive(false);
            TrainStoppedTimer = 10;
            yield return new WaitForSeconds(4.5f);
            GGMainCameraForTutorial2.SetActive(false);
            MainCamera.SetActive(true);
            TrainStoppedTimer = 10;
            GGTopPanelAnimator.SetBool("GGTopPanelIn", true);
            GGBottomPanelAnimator.SetBool("GGBottomPanelIn", true);
            GGLeftPanelAnimator.SetBool("GGLeftPanelIn", true);
            GGRightPanel2Animator.SetBool("GGRightPanel2In", true);
            StartCoroutine(GGMainCameraForTutorialCOCOCO(2));
        }
    }

    /// <summary>
    /// Resets the four Out bools after 0.75 s. Both num values do the same.
    /// </summary>
    private IEnumerator GGMainCameraForTutorialCOCO(int num)
    {
        if (num == 1)
        {
            yield return new WaitForSeconds(0.75f);
            GGTopPanelAnimator.SetBool("GGTopPanelOut", false);
            GGBottomPanelAnimator.SetBool("GGBottomPanelOut", false);
            GGLeftPanelAnimator.SetBool("GGLeftPanelOut", false);
            GGRightPanel2Animator.SetBool("GGRightPanel2Out", false);
        }
        else if (num == 2)
        {
            yield return new WaitForSeconds(0.75f);
            GGTopPanelAnimator.SetBool("GGTopPanelOut", false);
            GGBottomPanelAnimator.SetBool("GGBottomPanelOut", false);
            GGLeftPanelAnimator.SetBool("GGLeftPanelOut", false);
            GGRightPanel2Animator.SetBool("GGRightPanel2Out", false);
        }
    }

    /// <summary>
    /// Resets the four In bools after 0.75 s, again the same for both num values.
    /// </summary>
    private IEnumerator GGMainCameraForTutorialCOCOCO(int num)
    {
        if (num == 1)
        {
            yield return new WaitForSeconds(0.75f);
            GGTopPanelAnimator.SetBool("GGTopPanelIn", false);
            GGBottomPanelAnimator.SetBool("GGBottomPanelIn", false);
            GGLeftPanelAnimator.SetBool("GGLeftPanelIn", false);
            GGRightPanel2Animator.SetBool("GGRightPanel2In", false);
        }
        else if (num == 2)
        {
            yield return new WaitForSeconds(0.75f);
            GGTopPanelAnimator.SetBool("GGTopPanelIn", false);
            GGBottomPanelAnimator.SetBool("GGBottomPanelIn", false);
            GGLeftPanelAnimator.SetBool("GGLeftPanelIn", false);
            GGRightPanel2Animator.SetBool("GGRightPanel2In", false);
        }
    }

    /// <summary>
    /// Rearms the late-brake panel 20 seconds after it was shown.
    /// </summary>
    private IEnumerator Panel_TutorialLateBreakCO()
    {
        yield return new WaitForSeconds(20);
        BoolPanel_TutorialLateBreakBool = false;
    }

    /// <summary>
    /// Counts MoneyGot up by 1 every 0.05 s, starting a new coroutine for each step. For 27 money
    /// that takes 27 steps, about 1.35 s. After a further 0.5 s it hands over to the reputation
    /// count-up.
    /// </summary>
    private IEnumerator MoneyGotCO(float MoneyTemp, float ReputationTemp)
    {
        yield return new WaitForSeconds(0.05f);
        // Stopping before playing restarts the coin sound on every step instead of letting it
        // overlap.
        CoinCollectAS.Stop();
        CoinCollectAS.Play();
        MoneyGot += 1;
        MoneyTemp -= 1;
        if (MoneyTemp > 0)
        {
            StartCoroutine(MoneyGotCO(MoneyTemp, ReputationTemp));
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(ReputationGotCO(ReputationTemp));
        }
    }

    /// <summary>
    /// Counts ReputationIncreased up in steps of 0.025. For 0.15 that is about 6 steps, depending
    /// on float rounding. The OK button appears 0.5 s after the last step.
    /// </summary>
    private IEnumerator ReputationGotCO(float ReputationTemp)
    {
        yield return new WaitForSeconds(0.05f);
        CoinCollectAS.Stop();
        CoinCollectAS.Play();
        ReputationIncreased += 0.025f;
        ReputationTemp -= 0.025f;
        if (ReputationTemp > 0)
        {
            StartCoroutine(ReputationGotCO(ReputationTemp));
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            Btn_OK_PanelOpenDoorsOK.SetActive(true);
        }
    }

        /// <summary>
        /// A DeadEnd trigger crashes the train: the body is frozen, speed goes to 0, the explosion
        /// shows, the collided flag is set, the crash panel follows and an ad is shown. A
        /// ColliderForTutorialBrk1 trigger shows the brake hint during the tutorial.
        /// </summary>
        void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "DeadEnd")
        {
            // Freezes every position and rotation axis so physics cannot move the wreck.
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            moveRef.ChangeSpeed(0);
            TrainExplosionGO.SetActive(true);
            TrainExplosionAS.Play();
            // Update keeps forcing speed 0 from now on, so throttle input has no effect.
            TrainCollided = true;
            StartCoroutine(TrainCrashedCO());
            AdsGO.ShowAd("Unity");
        }
        if (other.gameObject.tag == "ColliderForTutorialBrk1")
        {
            if (PlayerPrefs.GetInt("FirstTimePlay") < 2)
                TutorialHandBreak.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the crash panel after 1.5 s and then freezes time. Only the restart and main-menu
    /// buttons, which set the time scale back to 1, leave this state.
    /// </summary>
    private IEnumerator TrainCrashedCO()
    {
        yield return new WaitForSeconds(1.5f);
        Panel_Crashed.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Leaving a stop releases the arrival latch so the next stop can register. If the doors were
    /// still open, the door state and buttons are reset to closed.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "TrainStops")
            if(TrainStoppedOnStop == true){
                if (DoorsOpenCloseBool == true)
                {
                    Debug.Log("Doors are still open. Deduct something.");
                    DoorsOpenCloseBool = false;
                    Btn_OpenDoors.SetActive(true);
                    Btn_CloseDoors.SetActive(false);
                }
                TrainStoppedOnStop = false;
            }
    }

    #endregion

    #region Buttons

    /// <summary>
    /// Sets the throttle to 0 and starts one braking chain. The brake sound plays only if the train
    /// is moving faster than 0.1.
    /// </summary>
    public void Btn_Break_Pressed()
    {
        TutorialHandBreak.SetActive(false);
        if(moveRef.speed > 0.1)
        BrakeAS.Play();
        // BrakePressedCO keeps going only while this slider stays at 0, so moving the throttle
        // cancels the braking.
        SliderV.GetComponent<Slider>().value = 0;
        if(BrakeAlreadyApplied == false)
        {
            BrakeAlreadyApplied = true;
            StartCoroutine(BrakePressedCO());
        }
    }

    /// <summary>
    /// Plays the horn at most once per 1.5 seconds.
    /// </summary>
    public void Btn_Horn_Pressed()
    {
        if(HornSound == false)
        {
            HornAS.Play();
            HornSound = true;
            StartCoroutine(Btn_Horn_PressedCO());
        }
    }

    private IEnumerator Btn_Horn_PressedCO()
    {
        yield return new WaitForSeconds(1.5f);
        HornSound = false;
    }

    /// <summary>
    /// The door button. Below speed 2 it unfreezes time and plays the door sequence. With no
    /// passengers it boards the pickup's passengers, picks a destination and a mission, and starts
    /// that mission's coroutines. With passengers it pays each one into PlayerPrefs, completes the
    /// mission and draws new pickups. At speed 2 or above it only logs.
    /// </summary>
    public void Btn_OpenDoors_Pressed()
    {
        if (moveRef.speed < 2)
        {
            // Undoes the freeze set by OnTriggerStayCO after arrival.
            Time.timeScale = 1;
            GGMenuPopupAnimator.SetBool("GGMenuPopUpOut", true);
            StartCoroutine(Btn_OpenDoors_PressedCO());
            MainCameraPassengersAnimation.SetActive(true);
            DoorsOpenCloseBool = true;
            Btn_OpenDoors.SetActive(false);
            Btn_CloseDoors.SetActive(true);
            // Turns the boarding camera off again after 5 seconds.
            StartCoroutine(StopPassengersAnimationCO());

            if (GAME_State == "NOT_HAVING_PASSENGERS")
            {
                GAME_State = "HAVING_PASSENGERS";
                Btn_LeaveMissionPauseMenu.GetComponent<Button>().interactable = true;
                // Adds the passengers of whichever pickup matches the stop name. A stop matching
                // none of the three adds nothing.
                if (WantedTrainStopsTemp[0] == TrainStopName.Substring(9, 2))
                    PassengersOnBoard += PassengersOnStops[0];
                else if (WantedTrainStopsTemp[1] == TrainStopName.Substring(9, 2))
                    PassengersOnBoard += PassengersOnStops[1];
                else if (WantedTrainStopsTemp[2] == TrainStopName.Substring(9, 2))
                    PassengersOnBoard += PassengersOnStops[2];
                Debug.Log("Passengers: " + PassengersOnBoard);

                // Picks the walk direction for the boarding animation by stop number. Group 1
                // walks +x, group 2 walks −x and group 3 walks +z.
                if (Convert.ToInt32(TrainStopName.Substring(9, 2)) == 1 || Convert.ToInt32(TrainStopName.Substring(9, 2)) == 3 ||
                    Convert.ToInt32(TrainStopName.Substring(9, 2)) == 6 || Convert.ToInt32(TrainStopName.Substring(9, 2)) == 7 ||
                    Convert.ToInt32(TrainStopName.Substring(9, 2)) == 11 || Convert.ToInt32(TrainStopName.Substring(9, 2)) == 13 ||
                    Convert.ToInt32(TrainStopName.Substring(9, 2)) == 15)
                    StartCoroutine(PassengersMovement(1, false, Convert.ToInt32(TrainStopName.Substring(9, 2))));

                if (Convert.ToInt32(TrainStopName.Substring(9, 2)) == 4 || Convert.ToInt32(TrainStopName.Substring(9, 2)) == 8 || 
                    Convert.ToInt32(TrainStopName.Substring(9, 2)) == 10 || Convert.ToInt32(TrainStopName.Substring(9, 2)) == 12)
                    StartCoroutine(PassengersMovement(2, false, Convert.ToInt32(TrainStopName.Substring(9, 2))));

                if (Convert.ToInt32(TrainStopName.Substring(9, 2)) == 2 || Convert.ToInt32(TrainStopName.Substring(9, 2)) == 5 ||
                    Convert.ToInt32(TrainStopName.Substring(9, 2)) == 9 || Convert.ToInt32(TrainStopName.Substring(9, 2)) == 14)
                    StartCoroutine(PassengersMovement(3, false, Convert.ToInt32(TrainStopName.Substring(9, 2))));

                // Any stop from 1 to 15 can be the destination. The two tutorial rounds force stop
                // 6 and then stop 9.
                WantedTrainStop = UnityEngine.Random.Range(1, 16);
                if (PlayerPrefs.GetInt("FirstTimePlay") == 0)
                    WantedTrainStop = 6;
                if (PlayerPrefs.GetInt("FirstTimePlay") == 1)
                    WantedTrainStop = 9;
                // Removes every pickup marker, including the pickup minimap markers and passenger
                // signs, before the destination is highlighted.
                for (int t = 0; t < 3; t++)
                {
                    TrainStops[WantedTrainStops[t]].GetComponent<Renderer>().material = TrainStopsMats[0];
                    TrainStops2D[WantedTrainStops[t]].GetComponent<Renderer>().material = TrainStopsMats2D[0];
                    TrainStops2D[WantedTrainStops[t]].gameObject.layer = 16;
                    TrainStops_BuiltinMiniMap[WantedTrainStops[t]].GetComponent<bl_MiniMapItem>().Size = 0;
                    TrainStops_BuiltinMiniMap[WantedTrainStops[t]].GetComponent<bl_MiniMapItem>().OffScreen = false;
                    TrainStops_BuiltinMiniMap[WantedTrainStops[t]].GetComponent<bl_MiniMapItem>().OffScreenSize = 0;
                    TrainStops_BuiltinMiniMap2[WantedTrainStops[t]].GetComponent<bl_MiniMapItem>().Size = 0;
                    TrainStops_BuiltinMiniMap2[WantedTrainStops[t]].GetComponent<bl_MiniMapItem>().OffScreen = false;
                    TrainStops_BuiltinMiniMap2[WantedTrainStops[t]].GetComponent<bl_MiniMapItem>().OffScreenSize = 0;
                    TrainStops2D[WantedTrainStops[t]].GetComponent<Animator>().runtimeAnimatorController = null;
                    TrainStopsPassengersNumber[WantedTrainStops[t]].SetActive(false);
                }
                // The destination uses material 2, layer 17 and the second minimap marker set.
                // Pickups use the first set, so the two kinds of marker never share a minimap
                // item.
                TrainStops[WantedTrainStop].GetComponent<Renderer>().material = TrainStopsMats[2];
                TrainStops2D[WantedTrainStop].GetComponent<Renderer>().material = TrainStopsMats2D[2];
                TrainStops2D[WantedTrainStop].gameObject.layer = 17;
                TrainStops_BuiltinMiniMap2[WantedTrainStop].GetComponent<bl_MiniMapItem>().Size = 15;
                TrainStops_BuiltinMiniMap2[WantedTrainStop].GetComponent<bl_MiniMapItem>().OffScreen = true;
                TrainStops_BuiltinMiniMap2[WantedTrainStop].GetComponent<bl_MiniMapItem>().OffScreenSize = 10;
                if (WantedTrainStop == 1 || WantedTrainStop == 9 || WantedTrainStop == 10)
                    TrainStops2D[WantedTrainStop].GetComponent<Animator>().runtimeAnimatorController = TrainStopsAnimations2D[0];
                else
                    TrainStops2D[WantedTrainStop].GetComponent<Animator>().runtimeAnimatorController = TrainStopsAnimations2D[1];

                // Draws 1 to 8, then folds 5 and 6 into type 1 and 7 and 8 into type 2. That gives
                // types 1 and 2 a 3/8 chance each and types 3 and 4 a 1/8 chance each. The
                // tutorial forces type 1 and then type 2.
                CurrentMissionType = UnityEngine.Random.Range(1, 9);
                if (CurrentMissionType == 5 || CurrentMissionType == 6)
                    CurrentMissionType = 1;
                if (CurrentMissionType == 7 || CurrentMissionType == 8)
                    CurrentMissionType = 2;
                if (PlayerPrefs.GetInt("FirstTimePlay") == 0)
                    CurrentMissionType = 1;
                else if (PlayerPrefs.GetInt("FirstTimePlay") == 1)
                    CurrentMissionType = 2;
                switch (CurrentMissionType)
                {
                    case 1:
                        InfoPanelMissions[0].SetActive(false);
                        InfoPanelMissions[1].SetActive(true);
                        MissionPanels[0].SetActive(false);
                        MissionPanels[1].SetActive(true);
                        // During the tutorial the briefing is held back 13 extra seconds.
                        if (PlayerPrefs.GetInt("FirstTimePlay") > 1)
                            StartCoroutine(Panel_AllPopupsCO(1, string.Empty));
                        else if (PlayerPrefs.GetInt("FirstTimePlay") < 2)
                            StartCoroutine(Panel_AllPopupsCO(1, "wait"));
                        // Picks the countdown length in seconds from the listed values.
                        int tempRange = UnityEngine.Random.Range(1, 4);
                        if (tempRange == 1)
                            CountDownTimer = 180;
                        else if (tempRange == 2)
                            CountDownTimer = 240;
                        else if (tempRange == 3)
                            CountDownTimer = 300;
                        else if (tempRange == 4)
                            CountDownTimer = 360;
                        StartCoroutine(MissionType1StartedCO());
                        break;
                    case 2:
                        InfoPanelMissions[0].SetActive(false);
                        InfoPanelMissions[2].SetActive(true);
                        // Starting position for the distance sum. MissionType2StartedCO sets it
                        // again one frame later.
                        LastTrainPosition = transform.position;
                        MissionPanels[0].SetActive(false);
                        MissionPanels[2].SetActive(true);
                        if (PlayerPrefs.GetInt("FirstTimePlay") > 1)
                            StartCoroutine(Panel_AllPopupsCO(2, string.Empty));
                        else if (PlayerPrefs.GetInt("FirstTimePlay") < 2)
                            StartCoroutine(Panel_AllPopupsCO(2, "wait"));
                        // Picks the fuel range in world units from the listed values.
                        int tempRange2 = UnityEngine.Random.Range(1, 4);
                        if (tempRange2 == 1)
                            DistanceMeter = 1000;
                        else if (tempRange2 == 2)
                            DistanceMeter = 1500;
                        else if (tempRange2 == 3)
                            DistanceMeter = 2000;
                        else if (tempRange2 == 4)
                            DistanceMeter = 2500;
                        StartCoroutine(MissionType2StartedCO());
                        break;
                    case 3:
                        InfoPanelMissions[0].SetActive(false);
                        InfoPanelMissions[3].SetActive(true);
                        MissionPanels[0].SetActive(false);
                        MissionPanels[3].SetActive(true);
                        if (PlayerPrefs.GetInt("FirstTimePlay") > 1)                            StartCoroutine(Panel_AllPopupsCO(3, string.Empty));
                        else if (PlayerPrefs.GetInt("FirstTimePlay") < 2)
                            StartCoroutine(Panel_AllPopupsCO(3, "wait"));
                        // Picks the patient's time limit in seconds. The health bar formula in
                        // Update is tuned to each of these values.
                        int tempRange3 = UnityEngine.Random.Range(1, 4);
                        if (tempRange3 == 1)
                            PatientHealthCountDownTimerInt = 180;
                        else if (tempRange3 == 2)
                            PatientHealthCountDownTimerInt = 240;
                        else if (tempRange3 == 3)
                            PatientHealthCountDownTimerInt = 300;
                        else if (tempRange3 == 4)
                            PatientHealthCountDownTimerInt = 360;
                        StartCoroutine(MissionType3StartedCO());
                        break;
                    case 4:
                        InfoPanelMissions[0].SetActive(false);
                        InfoPanelMissions[4].SetActive(true);
                        MissionPanels[0].SetActive(false);
                        // Until the engine fails, mission 4 looks like mission 1: the same panel
                        // and the same briefing. MissionType4StartedCO_Sub switches it to panel 4
                        // later.
                        MissionPanels[1].SetActive(true);
                        if (PlayerPrefs.GetInt("FirstTimePlay") > 1)
                            StartCoroutine(Panel_AllPopupsCO(1, string.Empty));
                        else if (PlayerPrefs.GetInt("FirstTimePlay") < 2)
                            StartCoroutine(Panel_AllPopupsCO(1, "wait"));
                        int tempRange4 = UnityEngine.Random.Range(1, 4);
                        if (tempRange4 == 1)
                            CountDownTimer2 = 180;
                        else if (tempRange4 == 2)
                            CountDownTimer2 = 240;
                        else if (tempRange4 == 3)
                            CountDownTimer2 = 300;
                        else if (tempRange4 == 4)
                            CountDownTimer2 = 360;
                        // The sub-coroutine triggers the engine failure after 10–19 s, while the
                        // main one runs the two countdowns.
                        StartCoroutine(MissionType4StartedCO_Sub());
                        StartCoroutine(MissionType4StartedCO());
                        break;
                }
            }
            else if (GAME_State == "HAVING_PASSENGERS")
            {
                GAME_State = "NOT_HAVING_PASSENGERS";
                Btn_LeaveMissionPauseMenu.GetComponent<Button>().interactable = false;
                for (int i = 1; i < 5; i++)
                {
                    MissionPanels[i].SetActive(false);
                    InfoPanelMissions[i].SetActive(false);
                }
                MissionPanels[0].SetActive(true);
                InfoPanelMissions[0].SetActive(true);
                GGTopPanelAnimator.SetBool("GGTopPanelIn", true);
                GGBottomPanelAnimator.SetBool("GGBottomPanelIn", true);
                GGLeftPanelAnimator.SetBool("GGLeftPanelIn", true);
                GGRightPanel2Animator.SetBool("GGRightPanel2In", true);
                StartCoroutine(BringingFivePanelsInFalseCO());
                // Must start before the payout loop. The passenger count is passed by value here,
                // and the loop below runs it down to 0.
                StartCoroutine(DriverReputationChangingCO(PassengersOnBoard));
                // Pays each passenger separately and saves after each one. For example, 4
                // passengers on mission 3 add 48 money, 4 to the dropped total and 0.20
                // reputation.
                while (PassengersOnBoard > 0)
                {
                    if (CurrentMissionType == 1)
                        PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") + 7f);
                    else if (CurrentMissionType == 2)
                        PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") + 9f);
                    else if (CurrentMissionType == 3)
                        PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") + 12f);
                    else if (CurrentMissionType == 4)
                        PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") + 15f);
                    PlayerPrefs.SetInt("PassengersDroppedSuccessfully", PlayerPrefs.GetInt("PassengersDroppedSuccessfully") + 1);

                    PlayerPrefs.SetFloat("DriverReputation", PlayerPrefs.GetFloat("DriverReputation") + 0.05f);
                    // Going past 1 wraps reputation to 0 and raises the driver level, and any
                    // excess is dropped. For example, 0.98 + 0.05 = 1.03 becomes 0 at the next
                    // level.
                    if (PlayerPrefs.GetFloat("DriverReputation") > 1)
                    {
                        PlayerPrefs.SetFloat("DriverReputation", 0);
                        PlayerPrefs.SetInt("DriverLevel", PlayerPrefs.GetInt("DriverLevel") + 1);
                    }
                    PlayerPrefs.Save();
                    PassengersOnBoard--;
                }
                Debug.Log("Passengers: " + PassengersOnBoard);

                // Plays the alighting group (TrainStopsPassengers[0]) walking out of the train.
                StartCoroutine(PassengersMovement(1, true,0));

                WantedTrainStops[0] = UnityEngine.Random.Range(1, 6);
                WantedTrainStops[1] = UnityEngine.Random.Range(6, 11);
                WantedTrainStops[2] = UnityEngine.Random.Range(11, 16);
                // The second tutorial round forces the first pickup to stop 1, the stop that
                // triggers the second tutorial camera. FirstTimePlay is still 0 at this point
                // because it is only raised further down.
                if (PlayerPrefs.GetInt("FirstTimePlay") == 0)
                    WantedTrainStops[0] = 1;
                PassengersOnStops[0] = UnityEngine.Random.Range(1, 6);
                PassengersOnStops[1] = UnityEngine.Random.Range(1, 6);
                PassengersOnStops[2] = UnityEngine.Random.Range(1, 6);
                Debug.Log("Stops: " + WantedTrainStops[0] + "(" + PassengersOnStops[0] + "), " + WantedTrainStops[1] + "(" + PassengersOnStops[1] + "), " + WantedTrainStops[2] + "(" + PassengersOnStops[2] + ")");
                // Clears every stop's highlight and both minimap marker sets before the new
                // pickups are marked.
                for (int i = 1; i < 16; i++)
                {
                    TrainStops[i].GetComponent<Renderer>().material = TrainStopsMats[0];
                    TrainStops2D[i].GetComponent<Renderer>().material = TrainStopsMats2D[0];
                    TrainStops2D[i].gameObject.layer = 16;
                    TrainStops2D[i].GetComponent<Animator>().runtimeAnimatorController = null;
                    TrainStops_BuiltinMiniMap[i].GetComponent<bl_MiniMapItem>().Size = 0;
                    TrainStops_BuiltinMiniMap[i].GetComponent<bl_MiniMapItem>().OffScreen = false;
                    TrainStops_BuiltinMiniMap[i].GetComponent<bl_MiniMapItem>().OffScreenSize = 0;
                    TrainStops_BuiltinMiniMap2[i].GetComponent<bl_MiniMapItem>().Size = 0;
                    TrainStops_BuiltinMiniMap2[i].GetComponent<bl_MiniMapItem>().OffScreen = false;
                    TrainStops_BuiltinMiniMap2[i].GetComponent<bl_MiniMapItem>().OffScreenSize = 0;
                }
                Debug.Log("Mission " + CurrentMissionType + " Complete");

                AdsGO.ShowAd("Unity");

                #region MissionComplete

                // Resets the bars and the distance so the next mission starts from empty.
                Mission3HealthImg.fillAmount = 0;
                Mission2FuelImg.fillAmount = 0;
                DistanceTravelled = 0;
                EasyTTSUtil.SpeechAdd("Mission successful. Well done!", VoiceVol, Rate, Pitch);
                // Advances the tutorial: after two successful deliveries FirstTimePlay reaches 2
                // and the tutorial overrides stop.
                PlayerPrefs.SetInt("FirstTimePlay", PlayerPrefs.GetInt("FirstTimePlay") + 1);
                PlayerPrefs.Save();
                CurrentMissionType = 0;
                // Set to true here and cleared by Btn_OpenDoors_PressedCO 0.75 s later.
                GGDriverReputationImgAnimator.SetBool("GGDriverReputationImg", true);
                StartCoroutine(Panel_AllPopupsCO(5,string.Empty));
                // Marks the freshly drawn pickups in the same way as in Start.
                for (int t = 0; t < 3; t++)
                {
                    TrainStops[WantedTrainStops[t]].GetComponent<Renderer>().material = TrainStopsMats[1];
                    TrainStops2D[WantedTrainStops[t]].GetComponent<Renderer>().material = TrainStopsMats2D[1];
                    TrainStops2D[WantedTrainStops[t]].gameObject.layer = 17;
                    TrainStops_BuiltinMiniMap[WantedTrainStops[t]].GetComponent<bl_MiniMapItem>().Size = 15;
                    TrainStops_BuiltinMiniMap[WantedTrainStops[t]].GetComponent<bl_MiniMapItem>().OffScreen = true;
                    TrainStops_BuiltinMiniMap[WantedTrainStops[t]].GetComponent<bl_MiniMapItem>().OffScreenSize = 10;
                    TrainStopsPassengersNumber[WantedTrainStops[t]].SetActive(true);
                    TrainStopsPassengersNumber[WantedTrainStops[t]].GetComponent<Renderer>().material = TrainStopsPassengersNumberMats[PassengersOnStops[t]];
                    if (WantedTrainStops[t] == 1 || WantedTrainStops[t] == 9 || WantedTrainStops[t] == 10)
                        TrainStops2D[WantedTrainStops[t]].GetComponent<Animator>().runtimeAnimatorController = TrainStopsAnimations2D[0];
                    else
                        TrainStops2D[WantedTrainStops[t]].GetComponent<Animator>().runtimeAnimatorController = TrainStopsAnimations2D[1];
                }
                #endregion
            }
        }
        else
            Debug.Log("Can not open doors now.");
    }

    /// <summary>
    /// After 0.75 s it plays the door sound, closes both door dialogs and releases the reputation
    /// bool. Closing the delivery dialog lets the mission timers tick again.
    /// </summary>
    private IEnumerator Btn_OpenDoors_PressedCO()
    {
        yield return new WaitForSeconds(0.75f);
        DoorOpenClose.Play();
        Panel_DoorsAreOpenDialog.SetActive(false);
        Panel_DoorsAreOpenDialog2.SetActive(false);
        GGDriverReputationImgAnimator.SetBool("GGDriverReputationImg", false);
    }

    /// <summary>
    /// Shows half the delivered passenger count using integer division. For example, 5 becomes
    /// "+2". A result of 0, from one passenger, shows "+0.5". The badge stays for 5 seconds.
    /// </summary>
    private IEnumerator DriverReputationChangingCO(int num)
    {
        num /= 2;
        yield return new WaitForSeconds(0.1f);
        DriverReputationNumberPopup.text = "+" + num;
        if (num == 0)
            DriverReputationNumberPopup.text = "+0.5";
        DriverReputationNumberPopupBG.SetActive(true);
        yield return new WaitForSeconds(5);
        DriverReputationNumberPopupBG.SetActive(false);
    }

    /// <summary>
    /// Releases the four In bools one second after they were set on delivery.
    /// </summary>
    private IEnumerator BringingFivePanelsInFalseCO()
    {
        yield return new WaitForSeconds(1);
        GGTopPanelAnimator.SetBool("GGTopPanelIn", false);
        GGBottomPanelAnimator.SetBool("GGBottomPanelIn", false);
        GGLeftPanelAnimator.SetBool("GGLeftPanelIn", false);
        GGRightPanel2Animator.SetBool("GGRightPanel2In", false);
    }

    /// <summary>
    /// Only resets the door state and buttons. Mission state is not touched.
    /// </summary>
    public void Btn_CloseDoors_Pressed()
    {
        DoorsOpenCloseBool = false;
        Btn_OpenDoors.SetActive(true);
        Btn_CloseDoors.SetActive(false);
    }

    /// <summary>
    /// Opens the pause menu: the HUD slides out, an interstitial ad is requested, popups are
    /// cleared and time freezes 0.75 s later.
    /// </summary>
    public void Btn_Pause_Pressed()
    {
        PanelDisplayAS.Play();
        GGRightPanelAnimator.SetBool("GGRightPanelOut", true);
        GGTopPanelAnimator.SetBool("GGTopPanelOut", true);
        GGBottomPanelAnimator.SetBool("GGBottomPanelOut", true);
        GGLeftPanelAnimator.SetBool("GGLeftPanelOut", true);
        GGRightPanel2Animator.SetBool("GGRightPanel2Out", true);
        Panel_Pause.SetActive(true);
        AdsGO.ShowAd("Interstitial");
        for (int t=0;t<15;t++)
        {
            Panel_AllPopups[t].SetActive(false);
        }
        StartCoroutine(Btn_Pause_PressedCO());
    }

    /// <summary>
    /// The wait runs in scaled time, so it must finish before the time scale is set to 0. Otherwise
    /// this coroutine would never resume.
    /// </summary>
    private IEnumerator Btn_Pause_PressedCO()
    {
        yield return new WaitForSeconds(0.75f);
        GGRightPanelAnimator.SetBool("GGRightPanelOut", false);
        GGTopPanelAnimator.SetBool("GGTopPanelOut", false);
        GGBottomPanelAnimator.SetBool("GGBottomPanelOut", false);
        GGLeftPanelAnimator.SetBool("GGLeftPanelOut", false);
        GGRightPanel2Animator.SetBool("GGRightPanel2Out", false);
        TrainMovingAS.Pause();
        for (int t = 0; t < 15; t++)
        {
            Panel_AllPopups[t].SetActive(false);
        }
        Time.timeScale = 0;
    }

    /// <summary>
    /// Closes the pause menu. The time scale is restored first, because the closing coroutine waits
    /// in scaled time and would never resume while it is 0.
    /// </summary>
    public void Btn_Resume_Pressed()
    {
        PanelDisplay2AS.Play();
        GGRightPanelAnimator.SetBool("GGRightPanelIn", true);
        GGTopPanelAnimator.SetBool("GGTopPanelIn", true);
        GGBottomPanelAnimator.SetBool("GGBottomPanelIn", true); 
        GGLeftPanelAnimator.SetBool("GGLeftPanelIn", true);
        GGRightPanel2Animator.SetBool("GGRightPanel2In", true);
        GGMenuBtn1Animator.SetBool("GGMenuButtonsOut1", true);
        GGMenuBtn2Animator.SetBool("GGMenuButtonsOut2", true);
        GGMenuBtn3Animator.SetBool("GGMenuButtonsOut3", true);
        GGMenuBtn4Animator.SetBool("GGMenuButtonsOut4", true);
        Time.timeScale = 1;
        StartCoroutine(Btn_Resume_PressedCO());
    }

    /// <summary>
    /// Hides the pause panel and resumes the engine sound after 0.5 s, then releases the In bools
    /// 0.25 s later.
    /// </summary>
    private IEnumerator Btn_Resume_PressedCO()
    {
        yield return new WaitForSeconds(0.5f);
        Panel_Pause.SetActive(false);
        TrainMovingAS.UnPause();
        yield return new WaitForSeconds(0.25f);
        GGRightPanelAnimator.SetBool("GGRightPanelIn", false);
        GGTopPanelAnimator.SetBool("GGTopPanelIn", false);
        GGBottomPanelAnimator.SetBool("GGBottomPanelIn", false);
        GGLeftPanelAnimator.SetBool("GGLeftPanelIn", false);
        GGRightPanel2Animator.SetBool("GGRightPanel2In", false);
    }

    /// <summary>
    /// Time.timeScale carries over into the next scene, so it is reset before loading.
    /// </summary>
    public void Btn_MainMenu_Pressed()
    {
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Reloads build index 1 with time running again.
    /// </summary>
    public void Btn_Restart_Pressed()
    {
        Time.timeScale = 1;
        Application.LoadLevel(1);
    }

    /// <summary>
    /// Freezes time while the confirm dialog is open.
    /// </summary>
    public void Btn_LeaveMission_Pressed()
    {
        Panel_LeaveMissionDialog.SetActive(true);
        PanelDisplayAS.Play();
        Time.timeScale = 0;
    }

    public void Btn_LeaveMission_No_Pressed()
    {
        Panel_LeaveMissionDialog.SetActive(false);
        PanelDisplay2AS.Play();
    }

    /// <summary>
    /// Abandons the current mission. The passengers are dropped without any money or reputation
    /// change, new pickups are drawn and marked, the current type's counters are reset and time
    /// resumes.
    /// </summary>
    public void Btn_LeaveMission_Yes_Pressed()
    {
        Panel_LeaveMissionDialog.SetActive(false);


        if (GAME_State == "HAVING_PASSENGERS")
        {
            GAME_State = "NOT_HAVING_PASSENGERS";
            Btn_LeaveMissionPauseMenu.GetComponent<Button>().interactable = false;
            // Passengers are cleared directly, with no reputation loss. MissionFailed, by
            // contrast, costs 0.05 reputation per passenger.
            PassengersOnBoard = 0;
            for (int i = 1; i < 5; i++)
            {
                MissionPanels[i].SetActive(false);
                InfoPanelMissions[i].SetActive(false);
            }
            MissionPanels[0].SetActive(true);
            InfoPanelMissions[0].SetActive(true);
            if (WantedTrainStop < 10)
                WantedTrainStopTemp = "0" + WantedTrainStop;
            else
                WantedTrainStopTemp = string.Empty + WantedTrainStop;
            // New pickups are drawn as in Start, with no tutorial override here.
            WantedTrainStops[0] = UnityEngine.Random.Range(1, 6);
            WantedTrainStops[1] = UnityEngine.Random.Range(6, 11);
            WantedTrainStops[2] = UnityEngine.Random.Range(11, 16);
            PassengersOnStops[0] = UnityEngine.Random.Range(1, 6);
            PassengersOnStops[1] = UnityEngine.Random.Range(1, 6);
            PassengersOnStops[2] = UnityEngine.Random.Range(1, 6);
            Debug.Log("Stops: " + WantedTrainStops[0] + "(" + PassengersOnStops[0] + "), " + WantedTrainStops[1] + "(" + PassengersOnStops[1] + "), " + WantedTrainStops[2] + "(" + PassengersOnStops[2] + ")");

            // Every destination loses its highlight before the new pickups are marked: the old
            // one, or all fifteen once the engine has failed.
            for (int i = 1; i < 16; i++)
            {
                TrainStops[i].GetComponent<Renderer>().material = TrainStopsMats[0];
                TrainStops2D[i].GetComponent<Renderer>().material = TrainStopsMats2D[0];
                TrainStops2D[i].gameObject.layer = 16;
                TrainStops2D[i].GetComponent<Animator>().runtimeAnimatorController = null;
                TrainStops_BuiltinMiniMap[i].GetComponent<bl_MiniMapItem>().Size = 0;
                TrainStops_BuiltinMiniMap[i].GetComponent<bl_MiniMapItem>().OffScreen = false;
                TrainStops_BuiltinMiniMap[i].GetComponent<bl_MiniMapItem>().OffScreenSize = 0;
                TrainStops_BuiltinMiniMap2[i].GetComponent<bl_MiniMapItem>().Size = 0;
                TrainStops_BuiltinMiniMap2[i].GetComponent<bl_MiniMapItem>().OffScreen = false;
                TrainStops_BuiltinMiniMap2[i].GetComponent<bl_MiniMapItem>().OffScreenSize = 0;
            }
            // Marks the new pickups like Start does.
            for (int t = 0; t < 3; t++)
            {
                TrainStops[WantedTrainStops[t]].GetComponent<Renderer>().material = TrainStopsMats[1];
                TrainStops2D[WantedTrainStops[t]].GetComponent<Renderer>().material = TrainStopsMats2D[1];
                TrainStops2D[WantedTrainStops[t]].gameObject.layer = 17;
                TrainStops_BuiltinMiniMap[WantedTrainStops[t]].GetComponent<bl_MiniMapItem>().Size = 15;
                TrainStops_BuiltinMiniMap[WantedTrainStops[t]].GetComponent<bl_MiniMapItem>().OffScreen = true;
                TrainStops_BuiltinMiniMap[WantedTrainStops[t]].GetComponent<bl_MiniMapItem>().OffScreenSize = 10;
                TrainStopsPassengersNumber[WantedTrainStops[t]].SetActive(true);
                TrainStopsPassengersNumber[WantedTrainStops[t]].GetComponent<Renderer>().material = TrainStopsPassengersNumberMats[PassengersOnStops[t]];
                if (WantedTrainStops[t] == 1 || WantedTrainStops[t] == 9 || WantedTrainStops[t] == 10)
                    TrainStops2D[WantedTrainStops[t]].GetComponent<Animator>().runtimeAnimatorController = TrainStopsAnimations2D[0];
                else
                    TrainStops2D[WantedTrainStops[t]].GetComponent<Animator>().runtimeAnimatorController = TrainStopsAnimations2D[1];
            }
            // Resets the current type's counters. Mission 3 needs nothing here because its
            // coroutine clears its own counters once the type is no longer 3.
            if (CurrentMissionType == 1)
                CountDownTimer = 0;
            else if (CurrentMissionType == 2)
            {
                DistanceMeter = 0;
                DistanceTravelled = 0;
            }
            else if (CurrentMissionType == 3)
            { }
            else if (CurrentMissionType == 4)
            {
                CountDownTimer2 = 0;
                EmergencyStopCountDownTimer = 0;
                Mission4ActuallyStarted = false;
            }
            // Setting the type to 0 also ends each mission coroutine at its next tick.
            CurrentMissionType = 0;
        }
        // Undoes the freeze from Btn_LeaveMission_Pressed.
        Time.timeScale = 1;

    }

    /// <summary>
    /// Applies the preset for CurrentCameraPosition to the selected train, then advances the
    /// counter. Preset 3 sets it to 0 before the increment, so the cycle returns to 1. Preset 1 is
    /// the same high view for every train, and presets 2 and 3 differ per train.
    /// </summary>
    public void Btn_CameraChange_Pressed()
    {
        if (GetTrainNameInt() == 1)
        {
            if (CurrentCameraPosition == 1)
            {
                MainCamera.transform.localPosition = new Vector3(0f, 300f, -175f);
                MainCamera.transform.localRotation = Quaternion.Euler(50f, 0f, 0f);
            }
            else if (CurrentCameraPosition == 2)
            {
                MainCamera.transform.localPosition = new Vector3(9f, 42.5f, 88f);
                MainCamera.transform.localRotation = Quaternion.Euler(5f, 0f, 0f);
            }
            else if (CurrentCameraPosition == 3)
            {
                MainCamera.transform.localPosition = new Vector3(0f, 75f, 10f);
                MainCamera.transform.localRotation = Quaternion.Euler(5f, 0f, 0f);
                CurrentCameraPosition = 0;
            }
            CurrentCameraPosition++;
        }
        else if (GetTrainNameInt() == 2)
        {
            if (CurrentCameraPosition == 1)
            {
                MainCamera.transform.localPosition = new Vector3(0f, 300f, -175f);
                MainCamera.transform.localRotation = Quaternion.Euler(50f, 0f, 0f);
            }
            else if (CurrentCameraPosition == 2)
            {
                MainCamera.transform.localPosition = new Vector3(-35f, 55f, 10f);
                MainCamera.transform.localRotation = Quaternion.Euler(5f, 0f, 5);
            }
            else if (CurrentCameraPosition == 3)
            {
                MainCamera.transform.localPosition = new Vector3(0f, 75f, 0f);
                MainCamera.transform.localRotation = Quaternion.Euler(5f, 0f, 0f);
                CurrentCameraPosition = 0;
            }
            CurrentCameraPosition++;
        }
        else if (GetTrainNameInt() == 3)
        {
            if (CurrentCameraPosition == 1)
            {
                MainCamera.transform.localPosition = new Vector3(0f, 300f, -175f);
                MainCamera.transform.localRotation = Quaternion.Euler(50f, 0f, 0f);
            }
            else if (CurrentCameraPosition == 2)
            {
                MainCamera.transform.localPosition = new Vector3(-35f, 55f, 0f);
                MainCamera.transform.localRotation = Quaternion.Euler(5f, 0f, 5);
            }
            else if (CurrentCameraPosition == 3)
            {
                MainCamera.transform.localPosition = new Vector3(0f, 60f, 15f);
                MainCamera.transform.localRotation = Quaternion.Euler(5f, 0f, 0f);
                CurrentCameraPosition = 0;
            }
            CurrentCameraPosition++;
        }
    }

    /// <summary>
    /// Flips the three headlights and the button sprite, but only when the selected train's look
    /// level is 2 or more. Otherwise the press does nothing.
    /// </summary>
    public void Btn_HeadLight_Pressed()
    {
        if (GetTrainNameInt() == 1)
        {
            if (PlayerPrefs.GetInt("Train1Look") >= 2)
            {
                if (HeadLightsBool == true)
                {
                    for (int i = 0; i < 3; i++)
                        HeadLights[i].SetActive(false);
                    HeadLightsBool = !HeadLightsBool;
                    Btn_HeadLights.GetComponent<Image>().overrideSprite = Btn_HeadLightsSprite[0];
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                        HeadLights[i].SetActive(true);
                        HeadLightsBool = !HeadLightsBool;
                    Btn_HeadLights.GetComponent<Image>().overrideSprite = Btn_HeadLightsSprite[1];
                }
            }
        }
        else if (GetTrainNameInt() == 2)
        {
            if (PlayerPrefs.GetInt("Train2Look") >= 2)
            {
                if (HeadLightsBool == true)
                {
                    for (int i = 0; i < 3; i++)
                        HeadLights[i].SetActive(false);
                    HeadLightsBool = !HeadLightsBool;
                    Btn_HeadLights.GetComponent<Image>().overrideSprite = Btn_HeadLightsSprite[0];
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                        HeadLights[i].SetActive(true);
                    HeadLightsBool = !HeadLightsBool;
                    Btn_HeadLights.GetComponent<Image>().overrideSprite = Btn_HeadLightsSprite[1];
                }
            }
        }
        else if (GetTrainNameInt() == 3)
        {
            if (PlayerPrefs.GetInt("Train3Look") >= 2)
            {
                if (HeadLightsBool == true)
                {
                    for (int i = 0; i < 3; i++)
                        HeadLights[i].SetActive(false);
                    HeadLightsBool = !HeadLightsBool;
                    Btn_HeadLights.GetComponent<Image>().overrideSprite = Btn_HeadLightsSprite[0];
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                        HeadLights[i].SetActive(true);
                    HeadLightsBool = !HeadLightsBool;
                    Btn_HeadLights.GetComponent<Image>().overrideSprite = Btn_HeadLightsSprite[1];
                }
            }
        }
    }

    /// <summary>
    /// Toggles the info panel. Closing plays the slide-out and hides the panel 0.75 s later, and
    /// the outer button animation stays on only while a mission is running.
    /// </summary>
    public void Btn_InfoPanel_Pressed()
    {
        if(Panel_Info.activeSelf)
        {
            GGInfoPanelAnimator.SetBool("GGInfoPanelOut", true);
            if(CurrentMissionType != 0)
                GGInfoBtnOuterAnimator.SetBool("GGInfoBtnOuterBool", true);
            else
                GGInfoBtnOuterAnimator.SetBool("GGInfoBtnOuterBool", false);
            Btn_InfoPanel.GetComponent<Image>().overrideSprite = Btn_InfoPanelSprite[0];
            StartCoroutine(Btn_InfoPanel_PressedCO());
        }
        else
        {
            GGInfoBtnOuterAnimator.SetBool("GGInfoBtnOuterBool", false);
            Btn_InfoPanel.GetComponent<Image>().overrideSprite = Btn_InfoPanelSprite[1];
            Panel_Info.SetActive(true);
        }
    }

    private IEnumerator Btn_InfoPanel_PressedCO()
    {
        yield return new WaitForSeconds(0.75f);
        Panel_Info.SetActive(false);
    }

    /// <summary>
    /// Toggles the large map. Opening it hides every popup, the five HUD panels and the built-in
    /// minimap, and sets MiniMapLargeOn, so later popups are voice-only. Closing it restores the
    /// HUD and the built-in minimap.
    /// </summary>
    public void Btn_MiniMap_Pressed()
    {
        if (Panel_MiniMapLarge.activeSelf)
        {
            MiniMapClick2AS.Play();
            MiniMapLargeOn = false;
            Panel_MiniMapLarge.SetActive(false);
            MiniMapLarge.SetActive(false);
            BuiltinMiniMap_Canvas.SetActive(true);
            for (int i = 0; i < 5; i++)
            {
                FivePanels[i].SetActive(true);
            }
            if (CurrentMissionType != 0)
                GGInfoBtnOuterAnimator.SetBool("GGInfoBtnOuterBool", true);
        }
        else
        {
            MiniMapClick1AS.Play();
            MiniMapLargeOn = true;
            for(int i=0;i<15;i++)
            {
                Panel_AllPopups[i].SetActive(false);
            }
            Panel_MiniMapLarge.SetActive(true);
            MiniMapLarge.SetActive(true);
            BuiltinMiniMap_Canvas.SetActive(false);
            for (int i = 0; i < 5; i++)
            {
                FivePanels[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Closes every popup at once, for example the start hint.
    /// </summary>
    public void Btn_PanelGameStartDisable_Pressed()
    {
        for(int i=0;i<15;i++)
        {
            Panel_AllPopups[i].SetActive(false);
        }
    }

    /// <summary>
    /// Hides the late-brake panel. BoolPanel_TutorialLateBreakBool is still cleared by
    /// Panel_TutorialLateBreakCO after 20 s.
    /// </summary>
    public void Btn_TutorialLateBreakDisable_Pressed()
    {
        for (int i = 0; i < 15; i++)
        {
            Panel_TutorialLateBreak.SetActive(false);
        }
    }

    #endregion

    #region MiniMapButtons

    /// <summary>
    /// Each Toggle_ method adds a layer to the large map camera's culling mask (OR with 1 &lt;&lt;
    /// n) or removes it (AND with the complement), then plays the matching click. Here n is 13, so
    /// the mask bit is 8192.
    /// </summary>
    public void Toggle_Player(bool a)
    {
        if(a)
        {
            MiniMapLarge.GetComponent<Camera>().cullingMask |= 1 << 13;
            ToggleEnableAS.Play();
        }
        else
        {
            MiniMapLarge.GetComponent<Camera>().cullingMask &= ~(1 << 13);
            ToggleDisableAS.Play();
        }
    }

    /// <summary>
    /// Layer 14, which Start hides at first, so this toggle starts switched off.
    /// </summary>
    public void Toggle_BrokenBridges(bool a)
    {
        if (a)
        {
            MiniMapLarge.GetComponent<Camera>().cullingMask |= 1 << 14;
            ToggleEnableAS.Play();
        }
        else
        {
            MiniMapLarge.GetComponent<Camera>().cullingMask &= ~(1 << 14);
            ToggleDisableAS.Play();
        }
    }

    /// <summary>
    /// Layer 17 is the layer that pickup and destination 2D markers are moved to when highlighted.
    /// </summary>
    public void Toggle_SourceDestStops(bool a)
    {
        if (a)
        {
            MiniMapLarge.GetComponent<Camera>().cullingMask |= 1 << 17;
            ToggleEnableAS.Play();
        }
        else
        {
            MiniMapLarge.GetComponent<Camera>().cullingMask &= ~(1 << 17);
            ToggleDisableAS.Play();
        }
    }

    /// <summary>
    /// Layer 16 is the layer that 2D stop markers return to when they are not highlighted.
    /// </summary>
    public void Toggle_OtherStops(bool a)
    {
        if (a)
        {
            MiniMapLarge.GetComponent<Camera>().cullingMask |= 1 << 16;
            ToggleEnableAS.Play();
        }
        else
        {
            MiniMapLarge.GetComponent<Camera>().cullingMask &= ~(1 << 16);
            ToggleDisableAS.Play();
        }
    }

    /// <summary>
    /// Layer 15, also hidden at start.
    /// </summary>
    public void Toggle_DeadEnds(bool a)
    {
        if (a)
        {
            MiniMapLarge.GetComponent<Camera>().cullingMask |= 1 << 15;
            ToggleEnableAS.Play();
        }
        else
        {
            MiniMapLarge.GetComponent<Camera>().cullingMask &= ~(1 << 15);
            ToggleDisableAS.Play();
        }
    }

    /// <summary>
    /// Volume for later speech lines. 0.01 leaves the voice nearly silent rather than off.
    /// </summary>
    public void Toggle_Voice(bool a)
    {
        if (a)
        {
            VoiceVol = 0.99f;
            ToggleEnableAS.Play();
        }
        else
        {
            VoiceVol = 0.01f;
            ToggleDisableAS.Play();
        }
    }

    public void Toggle_Pitch(bool a)
    {
        if (a)
        {
            Pitch = 0.99f;
            ToggleEnableAS.Play();
        }
        else
        {
            Pitch = 0.01f;
            ToggleDisableAS.Play();
        }
    }

    public void Toggle_Rate(bool a)
    {
        if (a)
        {
            Rate = 0.99f;
            ToggleEnableAS.Play();
        }
        else
        {
            Rate = 0.01f;
            ToggleDisableAS.Play();
        }
    }

    #endregion

    #region TrainControllerRelated

    /// <summary>
    /// Throttle entry point. It rounds the target to one decimal, cancels the brake lock and starts
    /// a stepping chain toward the target. Earlier chains stop because they no longer match
    /// WantedSpeed.
    /// </summary>
    public void ChangeSpeed(float Speed)
    {
        WantedSpeed = (float)Math.Round(Speed, 1);
        BrakeAlreadyApplied = false;
        StartCoroutine(ChangeSpeedCO(WantedSpeed));
        TutorialHandSpeed.SetActive(false);
    }

    /// <summary>
    /// Every 0.25 s it moves the speed toward the target by a step that depends on the remaining
    /// gap: gap/50 above 10, gap/30 from 5 to 10, gap/15 up to 5. For example, from 0 to 30 the
    /// first step is 0.6. It repeats until within 0.8 of the target, and then snaps to 0 only when
    /// the target is 0.
    /// </summary>
    private IEnumerator ChangeSpeedCO(float LocalWantedSpeed)
    {
        // Stale-chain guard. A chain started for an older target ends at its next restart.
        if(!GameStop && LocalWantedSpeed == WantedSpeed)
        {
            yield return new WaitForSeconds(0.25f);
            // Rounded to one decimal so the band checks below use the same precision as the
            // speeds.
            SpeedGap = (float)Math.Round(LocalWantedSpeed - moveRef.speed, 1);
            if(SpeedGap < 0){
                if(SpeedGap*-1 > 10){
                    SpeedStep = (float)Math.Round((SpeedGap*-1) / 50, 2);
                }
                else if(SpeedGap*-1 > 5 && SpeedGap * -1 <= 10){
                    SpeedStep = (float)Math.Round((SpeedGap*-1) / 30, 2);
                }
                else if(SpeedGap*-1 > 0 && SpeedGap * -1 <= 5){
                    SpeedStep = (float)Math.Round((SpeedGap * -1) / 15, 2);
                }
            }else{
                if (SpeedGap > 10){
                    SpeedStep = (float)Math.Round(SpeedGap / 50, 2);
                }
                else if (SpeedGap > 5 && SpeedGap <= 10){
                    SpeedStep = (float)Math.Round(SpeedGap / 30, 2);
                }
                else if (SpeedGap > 0 && SpeedGap <= 5){
                    SpeedStep = (float)Math.Round(SpeedGap / 15, 2);
                }
            }
            // Only the magnitude is needed from here on, because the direction comes from
            // comparing the speed with the target.
            if (SpeedGap < 0)
                SpeedGap = SpeedGap * -1;
            if(moveRef.speed > LocalWantedSpeed){
                // The new speed is rounded to one decimal, so small steps still move the speed by
                // at least 0.1. For example, 0.06 rounds up to 0.1.
                moveRef.ChangeSpeed((float)Math.Round(moveRef.speed - SpeedStep, 1));
            }else if(moveRef.speed < LocalWantedSpeed){
                moveRef.ChangeSpeed((float)Math.Round(moveRef.speed + SpeedStep, 1));
            }
            SpeedGap = moveRef.speed - LocalWantedSpeed;
            if (SpeedGap < 0)
                SpeedGap = SpeedGap * -1;
            // Stops within 0.8 of the target, so a nonzero target can be reached only
            // approximately.
            if (SpeedGap > 0.8f)
            {
                StartCoroutine(ChangeSpeedCO(LocalWantedSpeed));
            }
            else if (LocalWantedSpeed == 0)
            {
                moveRef.ChangeSpeed(0);
            }
        }
    }

    /// <summary>
    /// Every 0.25 s it cuts the speed by a share of itself: speed/8 above 10, speed/5 from 5 to 10,
    /// speed/2 from 2 to 5, and all of it at 2 or below. For example, 40 drops to 35, then to about
    /// 30.6. It stops when the throttle slider leaves 0, and snaps to 0 once at or below 0.8.
    /// </summary>
    private IEnumerator BrakePressedCO()
    {
        yield return new WaitForSeconds(0.25f);

        SpeedGap = (float)Math.Round(moveRef.speed, 1);
        if (SpeedGap > 10)
        {
            SpeedStep = (float)Math.Round(SpeedGap / 8, 2);
        }
        else if (SpeedGap > 5 && SpeedGap <= 10)
        {
            SpeedStep = (float)Math.Round(SpeedGap / 5, 2);
        }
        else if (SpeedGap > 2 && SpeedGap <= 5)
        {
            SpeedStep = (float)Math.Round(SpeedGap / 2, 2);
        }
        else if (SpeedGap > 0 && SpeedGap <= 2)
        {
            SpeedStep = (float)Math.Round(SpeedGap / 1, 2);
        }
        if(moveRef.speed > 0){
            // Never overshoots below 0: a step larger than the speed sets the speed to 0 instead.
            if (moveRef.speed > SpeedStep)
            {
                moveRef.ChangeSpeed((float)Math.Round(moveRef.speed - SpeedStep, 1));
            }
            else
                moveRef.ChangeSpeed(0);
        }
        else{
            moveRef.ChangeSpeed((float)Math.Round(moveRef.speed + SpeedStep, 1));
        }
        SpeedGap = moveRef.speed;
        // Continues only while the throttle is still at 0, so touching the slider ends the
        // braking.
        if (SpeedGap > 0.8f && SliderV.GetComponent<Slider>().value == 0)
        {
            StartCoroutine(BrakePressedCO());
        }
        else if (SpeedGap <= 0.8f && SliderV.GetComponent<Slider>().value == 0)
        {
            moveRef.ChangeSpeed(0);
        }
    }

    

    /// <summary>
    /// Starts recentring the steering slider.
    /// </summary>
    public void SliderPositionReset()
    {
        StartCoroutine(SliderPositionResetCO());
    }

    /// <summary>
    /// Each frame it moves the steering slider 0.02 toward the centre, rounding to three decimals
    /// first, and snaps it to exactly 0 once inside ±0.012. For example, 0.1 takes about five
    /// frames to return.
    /// </summary>
    private IEnumerator SliderPositionResetCO()
    {
        yield return new WaitForSeconds(0.00001f);
        if(SliderH.GetComponent<Slider>().value > 0.012f )
        {
            SliderH.GetComponent<Slider>().value = (float)Math.Round(SliderH.GetComponent<Slider>().value, 3) - 0.02f;
            StartCoroutine(SliderPositionResetCO());
        }
        else if(SliderH.GetComponent<Slider>().value < -0.012f)
        {
            SliderH.GetComponent<Slider>().value = (float)Math.Round(SliderH.GetComponent<Slider>().value, 3) + 0.02f;
            StartCoroutine(SliderPositionResetCO());
        }
        else
        {
            SliderH.GetComponent<Slider>().value = 0;
        }
    }

    /// <summary>
    /// Writes −a straight into the z component of the image's rotation quaternion and assigns the
    /// result back.
    /// </summary>
    public void ChangeDirection(float a)
    {
        SteeringImgRotation = SliderHRotatingImg.GetComponent<RectTransform>().localRotation;
        SteeringImgRotation.z = -a;
        SliderHRotatingImg.GetComponent<RectTransform>().localRotation = SteeringImgRotation;
    }

    /// <summary>
    /// Empty: calling it changes nothing, not even moveToPath.
    /// </summary>
    public void Event0()
    {
    }

    public void Event1()
    {
    }

    /// <summary>
    /// Junction handler. The branch taken depends on the current path's name and the sign of the
    /// steering slider, and it is looked up through pathName into WaypointManager.Paths. A centred
    /// slider, an unlisted path or too much speed for the accuracy level keeps the current path.
    /// Path25 and Path48 have branches on both sides.
    /// </summary>
    public void Event2()
    {
        // Set before the accuracy check, so it is true even when the switch is refused.
        moveRef.moveToPath = true;
        // Accuracy level 1 refuses a switch above 70% of the throttle cap and level 2 above 90%,
        // while level 3 has no limit. For example, train 1 with engine level 1 has a cap of 30, so
        // level 1 allows switching only up to 21.
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            // Slider values above 0 and below 0 pick different branches.
            switch (moveRef.pathContainer.name)
            {
                case "Path3":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[10]]);
                    break;
                case "Path4":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[11]]);
                    break;
                case "Path5":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[14]]);
                    break;
                case "Path6":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[18]]);
                    break;
                case "Path8":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[22]]);
                    break;
                case "Path10":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[29]]);
                    break;
                case "Path20":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[23]]);
                    break;
                case "Path24":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[36]]);
                    break;
                case "Path25":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[39]]);
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[40]]);
                    break;
                case "Path28":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[44]]);
                    break;
                case "Path31":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[45]]);
                    break;
                case "Path34":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[49]]);
                    break;
                case "Path36":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[34]]);
                    break;
                case "Path42":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[24]]);
                    break;
                case "Path48":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[26]]);
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[27]]);
                    break;
                case "Path49":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[55]]);
                    break;
                case "Path50":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[10]]);
                    break;
                case "Path51":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[56]]);
                    break;
                case "Path53":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[57]]);
                    break;
                case "Path55":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[59]]);
                    break;
                case "Path57":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[61]]);
                    break;
                case "Path58":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[63]]);
                    break;
                case "Path59":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[34]]);
                    break;
                case "Path60":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[64]]);
                    break;
                case "Path63":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[65]]);
                    break;
                case "Path65":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[66]]);
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[67]]);
                    break;
                case "Path66":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[62]]);
                    break;
                case "Path67":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[31]]);
                    break;
                case "Path68":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[47]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2 with its own table. Every case here switches on one steering side only.
    /// </summary>
    public void Event3()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path4":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[12]]);
                    break;
                case "Path5":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[15]]);
                    break;
                case "Path8":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[23]]);
                    break;
                case "Path18":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[30]]);
                    break;
                case "Path19":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[32]]);
                    break;
                case "Path20":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[24]]);
                    break;
                case "Path24":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[37]]);
                    break;
                case "Path31":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[46]]);
                    break;
                case "Path33":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[19]]);
                    break;
                case "Path36":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[35]]);
                    break;
                case "Path37":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[41]]);
                    break;
                case "Path41":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[36]]);
                    break;
                case "Path48":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[28]]);
                    break;
                case "Path54":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[58]]);
                    break;
                case "Path55":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[60]]);
                    break;
                case "Path57":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[62]]);
                    break;
                case "Path59":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[35]]);
                    break;
                case "Path60":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[43]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2. Path26 and Path39 both lead to pathName[3] when steering left.
    /// </summary>
    public void Event4()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path4":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[13]]);
                    break;
                case "Path5":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[16]]);
                    break;
                case "Path7":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[21]]);
                    break;
                case "Path8":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[24]]);
                    break;
                case "Path18":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[31]]);
                    break;
                case "Path19":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[33]]);
                    break;
                case "Path26":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[3]]);
                    break;
                case "Path31":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[47]]);
                    break;
                case "Path38":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[50]]);
                    break;
                case "Path39":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[3]]);
                    break;
                case "Path41":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[37]]);
                    break;
                case "Path54":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[59]]);
                    break;
                case "Path63":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[35]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2. Path26 and Path39 both lead to pathName[4] when steering right.
    /// </summary>
    public void Event5()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path1":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[2]]);
                    break;
                case "Path5":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[17]]);
                    break;
                case "Path7":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[22]]);
                    break;
                case "Path26":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[4]]);
                    break;
                case "Path38":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[51]]);
                    break;
                case "Path39":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[4]]);
                    break;
                case "Path54":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[60]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2 with three cases. Path26 and Path39 both lead to pathName[5] when steering
    /// right.
    /// </summary>
    public void Event6()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path7":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[23]]);
                    break;
                case "Path26":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[5]]);
                    break;
                case "Path39":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[5]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2 with four single-side cases.
    /// </summary>
    public void Event7()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path7":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[24]]);
                    break;
                case "Path19":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[3]]);
                    break;
                case "Path24":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[38]]);
                    break;
                case "Path38":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[52]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2. Path1 leads to pathName[3] when steering left.
    /// </summary>
    public void Event8()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path1":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[3]]);
                    break;
                case "Path19":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[4]]);
                    break;
                case "Path41":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[38]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2. Path26 and Path39 lead to pathName[6] and Path1 to pathName[4] when steering
    /// right.
    /// </summary>
    public void Event9()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path1":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[4]]);
                    break;
                case "Path6":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[19]]);
                    break;
                case "Path19":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[5]]);
                    break;
                case "Path26":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[6]]);
                    break;
                case "Path37":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[42]]);
                    break;
                case "Path39":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[6]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2 with one case: Path1 leads to pathName[5] when steering right.
    /// </summary>
    public void Event10()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path1":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[5]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2 with one case: Path37 leads to pathName[43] when steering left.
    /// </summary>
    public void Event11()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path37":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[43]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2 with three cases.
    /// </summary>
    public void Event12()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path19":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[6]]);
                    break;
                case "Path27":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[41]]);
                    break;
                case "Path66":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[19]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2. Path49 and Path57 both lead to pathName[19] when steering right.
    /// </summary>
    public void Event13()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path1":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[6]]);
                    break;
                case "Path49":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[19]]);
                    break;
                case "Path51":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[41]]);
                    break;
                case "Path57":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[19]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2 with one case: Path33 leads to pathName[20] when steering right.
    /// </summary>
    public void Event14()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path33":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[20]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2. Path2, Path32, Path52 and Path56 all lead to pathName[7] when steering left.
    /// </summary>
    public void Event15()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path2":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[7]]);
                    break;
                case "Path21":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[25]]);
                    break;
                case "Path32":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[7]]);
                    break;
                case "Path47":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[48]]);
                    break;
                case "Path52":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[7]]);
                    break;
                case "Path56":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[7]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2. Path45 and Path69 lead to pathName[2], and Path23 and Path64 to pathName[32],
    /// when steering left.
    /// </summary>
    public void Event16()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path23":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[32]]);
                    break;
                case "Path40":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[53]]);
                    break;
                case "Path45":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[2]]);
                    break;
                case "Path64":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[32]]);
                    break;
                case "Path69":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[2]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2. Path21 and Path47 have branches on both sides.
    /// </summary>
    public void Event17()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path9":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[25]]);
                    break;
                case "Path21":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[26]]);
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[27]]);
                    break;
                case "Path23":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[33]]);
                    break;
                case "Path46":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[54]]);
                    break;
                case "Path47":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[39]]);
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[40]]);
                    break;
                case "Path64":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[33]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2. Path2, Path32, Path52 and Path56 split two ways, to pathName[8] on the right
    /// and pathName[9] on the left.
    /// </summary>
    public void Event18()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path2":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[8]]);
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[9]]);
                    break;
                case "Path21":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[28]]);
                    break;
                case "Path27":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[42]]);
                    break;
                case "Path32":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[9]]);
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[8]]);
                    break;
                case "Path40":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[46]]);
                    break;
                case "Path46":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[38]]);
                    break;
                case "Path52":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[9]]);
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[8]]);
                    break;
                case "Path56":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[9]]);
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[8]]);
                    break;
                case "Path68":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[48]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2. Path9 splits to pathName[26] on the left and pathName[27] on the right.
    /// </summary>
    public void Event19()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path6":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[20]]);
                    break;
                case "Path9":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[26]]);
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[27]]);
                    break;
                case "Path40":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[47]]);
                    break;
                case "Path45":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[3]]);
                    break;
                case "Path51":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[42]]);
                    break;
                case "Path69":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[3]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2. Path68 splits to pathName[39] on the left and pathName[40] on the right.
    /// </summary>
    public void Event20()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path9":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[28]]);
                    break;
                case "Path23":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[3]]);
                    break;
                case "Path27":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[43]]);
                    break;
                case "Path31":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[48]]);
                    break;
                case "Path45":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[4]]);
                    break;
                case "Path64":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[3]]);
                    break;
                case "Path68":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[39]]);
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[40]]);
                    break;
                case "Path69":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[4]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2. The right branches of Path23 and Path64 go to pathName[4], and those of Path45
    /// and Path69 to pathName[5].
    /// </summary>
    public void Event21()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path23":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[4]]);
                    break;
                case "Path45":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[5]]);
                    break;
                case "Path51":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[43]]);
                    break;
                case "Path64":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[4]]);
                    break;
                case "Path69":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[5]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2. Path31 splits to pathName[39] on the left and pathName[40] on the right.
    /// </summary>
    public void Event22()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path23":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[5]]);
                    break;
                case "Path31":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[39]]);
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[40]]);
                    break;
                case "Path38":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[53]]);
                    break;
                case "Path64":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[5]]);
                    break;
                case "Path66":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[20]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2 with four right-side cases.
    /// </summary>
    public void Event23()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path22":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[34]]);
                    break;
                case "Path43":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[34]]);
                    break;
                case "Path49":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[20]]);
                    break;
                case "Path57":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[20]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2 with six single-side cases.
    /// </summary>
    public void Event24()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path22":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[35]]);
                    break;
                case "Path38":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[46]]);
                    break;
                case "Path43":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[35]]);
                    break;
                case "Path45":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[6]]);
                    break;
                case "Path65":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[68]]);
                    break;
                case "Path69":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[6]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2 with three cases.
    /// </summary>
    public void Event25()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path23":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[6]]);
                    break;
                case "Path38":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[47]]);
                    break;
                case "Path64":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[6]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2 with one case: Path65 leads to pathName[69] when steering right.
    /// </summary>
    public void Event26()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path65":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[69]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Like Event2 with one case: Path65 leads to pathName[57] when steering left.
    /// </summary>
    public void Event27()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path65":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[57]]);
                    break;
            }
        }
    }

    /// <summary>
    /// Empty handlers from here through Event34: calling them has no effect.
    /// </summary>
    public void Event28()
    {
    }

    public void Event29()
    {
    }

    public void Event30()
    {
    }

    public void Event31()
    {
    }

    public void Event32()
    {
    }

    public void Event33()
    {
    }

    public void Event34()
    {
    }

    /// <summary>
    /// Like Event2 with one case: Path40 leads to pathName[48] when steering right.
    /// </summary>
    public void Event35()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path40":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[48]]);
                    break;
            }
        }
    }

    public void Event36()
    {
    }

    /// <summary>
    /// Like Event2. Path40 splits to pathName[39] on the left and pathName[40] on the right.
    /// </summary>
    public void Event37()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path40":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[39]]);
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[40]]);
                    break;
            }
        }
    }

    public void Event38()
    {
    }

    public void Event39()
    {
    }

    public void Event40()
    {
    }

    /// <summary>
    /// Like Event2 with one case: Path38 leads to pathName[48] when steering right.
    /// </summary>
    public void Event41()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path38":
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[48]]);
                    break;
            }
        }
    }

    public void Event42()
    {
    }

    /// <summary>
    /// Like Event2. Path38 splits to pathName[39] on the left and pathName[40] on the right.
    /// </summary>
    public void Event43()
    {
        moveRef.moveToPath = true;
        if (AccuracyAmount == 1 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 70)
        { }
        else if (AccuracyAmount == 2 && moveRef.speed > SliderV.GetComponent<Slider>().maxValue / 100 * 90)
        { }
        else
        {
            switch (moveRef.pathContainer.name)
            {
                case "Path38":
                    if (SliderH.GetComponent<Slider>().value < 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[39]]);
                    if (SliderH.GetComponent<Slider>().value > 0)
                        moveRef.SetPath(WaypointManager.Paths[pathName[40]]);
                    break;
            }
        }
    }

    public void Event44()
    {
    }

    #endregion

    #region SetAllTrainPrefsRelated

    /// <summary>
    /// Reads the saved train choice. A missing key returns 0, which matches none of the 1 to 3
    /// branches used in this class.
    /// </summary>
    private int GetTrainNameInt()
    {
        return PlayerPrefs.GetInt("SelectedTrain");
    }

    #endregion

    #region GGInfoPanelMissionsRelated

    /// <summary>
    /// Recolours only when the selected train's look level is exactly 3 and TrainColor is 1 to 3.
    /// It reads the renderer's material array, swaps slot 1 for train 1, slots 11 and 13 for train
    /// 2, or slot 0 for train 3, and assigns the array back. Renderer.materials hands out a copy,
    /// so the edit only takes effect when the array is assigned back.
    /// </summary>
    private void ApplyTrainColor()
    {
        int NoOfMats = 0;
        if (GetTrainNameInt() == 1)
        {
            if (PlayerPrefs.GetInt("Train1Look") == 3)
            {
                if (PlayerPrefs.GetInt("TrainColor") == 1)
                {
                    Material[] AllMaterials = TrainsOnWhichMatsAreToBeApplied[0].GetComponent<Renderer>().materials;
                    NoOfMats = AllMaterials.Length;
                    for (int i = 0; i < NoOfMats; i++)
                    {
                        AllMaterials[i] = AllMaterials[i];
                    }
                    AllMaterials[1] = Train1Mats[0];
                    TrainsOnWhichMatsAreToBeApplied[0].GetComponent<Renderer>().materials = AllMaterials;
                }
                else if (PlayerPrefs.GetInt("TrainColor") == 2)
                {
                    Material[] AllMaterials = TrainsOnWhichMatsAreToBeApplied[0].GetComponent<Renderer>().materials;
                    NoOfMats = AllMaterials.Length;
                    for (int i = 0; i < NoOfMats; i++)
                    {
                        AllMaterials[i] = AllMaterials[i];
                    }
                    AllMaterials[1] = Train1Mats[1];
                    TrainsOnWhichMatsAreToBeApplied[0].GetComponent<Renderer>().materials = AllMaterials;
                }
                else if (PlayerPrefs.GetInt("TrainColor") == 3)
                {
                    Material[] AllMaterials = TrainsOnWhichMatsAreToBeApplied[0].GetComponent<Renderer>().materials;
                    NoOfMats = AllMaterials.Length;
                    for (int i = 0; i < NoOfMats; i++)
                    {
                        AllMaterials[i] = AllMaterials[i];
                    }
                    AllMaterials[1] = Train1Mats[2];
                    TrainsOnWhichMatsAreToBeApplied[0].GetComponent<Renderer>().materials = AllMaterials;
                }
            }
        }
        else if(GetTrainNameInt() == 2)
        {
            if (PlayerPrefs.GetInt("Train2Look") == 3)
            {
                if (PlayerPrefs.GetInt("TrainColor") == 1)
                {
                    Material[] AllMaterials = TrainsOnWhichMatsAreToBeApplied[1].GetComponent<Renderer>().materials;
                    NoOfMats = AllMaterials.Length;
                    for (int i = 0; i < NoOfMats; i++)
                    {
                        AllMaterials[i] = AllMaterials[i];
                    }
                    AllMaterials[11] = Train2Mats[0];
                    AllMaterials[13] = Train2Mats[3];
                    TrainsOnWhichMatsAreToBeApplied[1].GetComponent<Renderer>().materials = AllMaterials;
                }
                else if (PlayerPrefs.GetInt("TrainColor") == 2)
                {
                    Material[] AllMaterials = TrainsOnWhichMatsAreToBeApplied[1].GetComponent<Renderer>().materials;
                    NoOfMats = AllMaterials.Length;
                    for (int i = 0; i < NoOfMats; i++)
                    {
                        AllMaterials[i] = AllMaterials[i];
                    }
                    AllMaterials[11] = Train2Mats[1];
                    AllMaterials[13] = Train2Mats[4];
                    TrainsOnWhichMatsAreToBeApplied[1].GetComponent<Renderer>().materials = AllMaterials;
                }
                else if (PlayerPrefs.GetInt("TrainColor") == 3)
                {
                    Material[] AllMaterials = TrainsOnWhichMatsAreToBeApplied[1].GetComponent<Renderer>().materials;
                    NoOfMats = AllMaterials.Length;
                    for (int i = 0; i < NoOfMats; i++)
                    {
                        AllMaterials[i] = AllMaterials[i];
                    }
                    AllMaterials[11] = Train2Mats[2];
                    AllMaterials[13] = Train2Mats[5];
                    TrainsOnWhichMatsAreToBeApplied[1].GetComponent<Renderer>().materials = AllMaterials;
                }
            }
        }
        else if (GetTrainNameInt() == 3)
        {
            if (PlayerPrefs.GetInt("Train3Look") == 3)
            {
                if (PlayerPrefs.GetInt("TrainColor") == 1)
                {
                    Material[] AllMaterials = TrainsOnWhichMatsAreToBeApplied[2].GetComponent<Renderer>().materials;
                    NoOfMats = AllMaterials.Length;
                    for (int i = 0; i < NoOfMats; i++)
                    {
                        AllMaterials[i] = AllMaterials[i];
                    }
                    AllMaterials[0] = Train3Mats[0];
                    TrainsOnWhichMatsAreToBeApplied[2].GetComponent<Renderer>().materials = AllMaterials;
                }
                else if (PlayerPrefs.GetInt("TrainColor") == 2)
                {
                    Material[] AllMaterials = TrainsOnWhichMatsAreToBeApplied[2].GetComponent<Renderer>().materials;
                    NoOfMats = AllMaterials.Length;
                    for (int i = 0; i < NoOfMats; i++)
                    {
                        AllMaterials[i] = AllMaterials[i];
                    }
                    AllMaterials[0] = Train3Mats[1];
                    TrainsOnWhichMatsAreToBeApplied[2].GetComponent<Renderer>().materials = AllMaterials;
                }
                else if (PlayerPrefs.GetInt("TrainColor") == 3)
                {
                    Material[] AllMaterials = TrainsOnWhichMatsAreToBeApplied[2].GetComponent<Renderer>().materials;
                    NoOfMats = AllMaterials.Length;
                    for (int i = 0; i < NoOfMats; i++)
                    {
                        AllMaterials[i] = AllMaterials[i];
                    }
                    AllMaterials[0] = Train3Mats[2];
                    TrainsOnWhichMatsAreToBeApplied[2].GetComponent<Renderer>().materials = AllMaterials;
                }
            }
        }
    }

    /// <summary>
    /// Turns the boarding camera off 5 s after the doors open.
    /// </summary>
    private IEnumerator StopPassengersAnimationCO()
    {
        yield return new WaitForSeconds(5);
        MainCameraPassengersAnimation.SetActive(false);
    }
    #endregion

    #region MissionsStartedRelated

    /// <summary>
    /// Mission 1 tick, once per second of scaled time, so it halts while time is frozen. It also
    /// skips the decrement while the delivery dialog is open. It starts another tick while time
    /// remains and the type is still 1, and fails the mission at 0.
    /// </summary>
    private IEnumerator MissionType1StartedCO()
    {
        yield return new WaitForSeconds(1);
        if (!Panel_DoorsAreOpenDialog2.activeSelf)
            CountDownTimer--;
        // Below 15 s the "Hurry up" popup fires every fifth tick. For example, starting from a
        // timeout of 5, it fires at 10, 5 and 0 seconds left.
        if (CountDownTimer < 15)
        {
            if (TimeIsShortPopupTimeout > 0)
                TimeIsShortPopupTimeout--;
            if (TimeIsShortPopupTimeout < 1)
            {
                TimeIsShortPopupTimeout = 5;
                StartCoroutine(Panel_AllPopupsCO(11, string.Empty));
            }
        }
        if (CountDownTimer > 0 && CurrentMissionType == 1)
            StartCoroutine(MissionType1StartedCO());
        else if (CountDownTimer < 1 && CurrentMissionType == 1)
        {
            Debug.Log("Time is up. Mission Failed!");
            CountDownTimer = 0;
            MissionFailed(1);
        }
        // If the mission ended or changed during the wait, the leftover countdown is cleared.
        if (CurrentMissionType != 1)
            CountDownTimer = 0;
    }

    /// <summary>
    /// Resets the distance start point one frame after mission 2 begins. Update does the actual
    /// distance tracking and failure check.
    /// </summary>
    private IEnumerator MissionType2StartedCO()
    {
        yield return new WaitForSeconds(0);
        LastTrainPosition = transform.position;
        if (CurrentMissionType != 2)
        {
            DistanceMeter = 0;
            DistanceTravelled = 0;
        }
    }

    /// <summary>
    /// Mission 3 tick. It counts elapsed seconds up except while the delivery dialog is open, warns
    /// when fewer than 15 remain, and fails when elapsed time reaches the limit.
    /// </summary>
    private IEnumerator MissionType3StartedCO()
    {
        yield return new WaitForSeconds(1);
        if (!Panel_DoorsAreOpenDialog2.activeSelf)
            PatientHealthCountDownTimer++;
        // Remaining time is the limit minus the elapsed time. For example, a limit of 240 with 230
        // elapsed leaves 10, which is inside the warning window.
        if (PatientHealthCountDownTimerInt - PatientHealthCountDownTimer < 15)
        {
            if (TimeIsShortPopupTimeout > 0)
                TimeIsShortPopupTimeout--;
            if (TimeIsShortPopupTimeout < 1)
            {
                TimeIsShortPopupTimeout = 5;
                StartCoroutine(Panel_AllPopupsCO(11, string.Empty));
            }
        }
        // A float compared with an int. The mission fails once elapsed time is more than the limit
        // minus 1, which is the limit itself in whole seconds.
        if (PatientHealthCountDownTimer < PatientHealthCountDownTimerInt && CurrentMissionType == 3)
            StartCoroutine(MissionType3StartedCO());
        else if (PatientHealthCountDownTimer > PatientHealthCountDownTimerInt - 1 && CurrentMissionType == 3)
        {
            Debug.Log("Patient died. Mission Failed!");
            PatientHealthCountDownTimerInt = 0;
            PatientHealthCountDownTimer = PatientHealthCountDownTimerInt;
            MissionFailed(3);
        }
        if (CurrentMissionType != 3)
        {
            PatientHealthCountDownTimerInt = 0;
            PatientHealthCountDownTimer = PatientHealthCountDownTimerInt;
        }
    }

    /// <summary>
    /// Mission 4 tick in two phases. Before the failure it counts CountDownTimer2 down. After the
    /// sub-coroutine sets Mission4ActuallyStarted, it counts EmergencyStopCountDownTimer down with
    /// the same hurry warnings, and reaching 0 fails the mission.
    /// </summary>
    private IEnumerator MissionType4StartedCO()
    {
        yield return new WaitForSeconds(1);
        // The delivery dialog pauses both phases. In the first phase a paused tick does not
        // restart the chain.
        if (!Mission4ActuallyStarted && !Panel_DoorsAreOpenDialog2.activeSelf)
        {
            CountDownTimer2--;
            if (CountDownTimer2 > 0 && CurrentMissionType == 4)
                StartCoroutine(MissionType4StartedCO());
        }
        else
        {
            if (!Panel_DoorsAreOpenDialog2.activeSelf)
                EmergencyStopCountDownTimer--;
            if (EmergencyStopCountDownTimer < 15)
            {
                if (TimeIsShortPopupTimeout > 0)
                    TimeIsShortPopupTimeout--;
                if (TimeIsShortPopupTimeout < 1)
                {
                    TimeIsShortPopupTimeout = 5;
                    StartCoroutine(Panel_AllPopupsCO(11, string.Empty));
                }
            }
            if (EmergencyStopCountDownTimer > 0 && CurrentMissionType == 4)
                StartCoroutine(MissionType4StartedCO());
            else if (EmergencyStopCountDownTimer < 1 && CurrentMissionType == 4)
            {
                Debug.Log("Train seized burnt. Mission Failed!");
                CountDownTimer2 = 0;
                EmergencyStopCountDownTimer = 0;
                Mission4ActuallyStarted = false;
                MissionFailed(4);
            }
        }
        // Clears the mission 4 state if the type changed, for example after a delivery or after
        // leaving the mission.
        if (CurrentMissionType != 4)
        {
            CountDownTimer2 = 0;
            EmergencyStopCountDownTimer = 0;
            Mission4ActuallyStarted = false;
        }
    }

    /// <summary>
    /// Engine failure trigger for mission 4. It waits 10–19 s (int Range excludes 20) and gives up
    /// if the mission is over. Otherwise it switches to the emergency panel, announces the failure,
    /// draws the emergency countdown and highlights every stop as a valid destination.
    /// </summary>
    private IEnumerator MissionType4StartedCO_Sub()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(10, 20));
        if (CurrentMissionType != 4)
            yield break;
        MissionPanels[0].SetActive(false);
        MissionPanels[1].SetActive(false);
        MissionPanels[4].SetActive(true);
        Mission4ActuallyStarted = true;
        StartCoroutine(Panel_AllPopupsCO(4, string.Empty));
        // Picks the emergency countdown in seconds from the listed values.
        int tempRange5 = UnityEngine.Random.Range(1, 4);
        if (tempRange5 == 1)
            EmergencyStopCountDownTimer = 35;
        else if (tempRange5 == 2)
            EmergencyStopCountDownTimer = 40;
        else if (tempRange5 == 3)
            EmergencyStopCountDownTimer = 45;
        else if (tempRange5 == 4)
            EmergencyStopCountDownTimer = 50;
        // Highlights all 15 stops with the destination material and minimap marker, matching
        // OnTriggerStay's rule that any stop now counts.
        for (int i = 1; i < 16; i++)
        {
            TrainStops[i].GetComponent<Renderer>().material = TrainStopsMats[2];
            TrainStops2D[i].GetComponent<Renderer>().material = TrainStopsMats2D[2];
            TrainStops2D[i].gameObject.layer = 17;
            TrainStops_BuiltinMiniMap2[i].GetComponent<bl_MiniMapItem>().Size = 15;
            TrainStops_BuiltinMiniMap2[i].GetComponent<bl_MiniMapItem>().OffScreen = true;
            TrainStops_BuiltinMiniMap2[i].GetComponent<bl_MiniMapItem>().OffScreenSize = 10;
            if (i == 1 || i == 9 || i == 10)
                TrainStops2D[i].GetComponent<Animator>().runtimeAnimatorController = TrainStopsAnimations2D[0];
            else
                TrainStops2D[i].GetComponent<Animator>().runtimeAnimatorController = TrainStopsAnimations2D[1];
        }
    }

    /// <summary>
    /// Ends the current mission as a failure. It shows the failure popup for this type, takes 0.05
    /// reputation per passenger, resets the mission state and panels, and redraws and marks new
    /// pickups.
    /// </summary>
    private void MissionFailed(int MissionNum)
    {
        // Maps mission 1–4 to popup cases 6–9: time, fuel, patient and engine.
        StartCoroutine(Panel_AllPopupsCO(5 + MissionNum,string.Empty));
        // For example, 3 passengers cost 0.15 reputation. Dropping below 0 above level 1 sets
        // reputation to 1 and lowers the level by one, so 0.02 − 0.05 at level 3 becomes 1.0 at
        // level 2.
        while (PassengersOnBoard > 0)
        {
            PlayerPrefs.SetFloat("DriverReputation", PlayerPrefs.GetFloat("DriverReputation") - 0.05f);
            if (PlayerPrefs.GetFloat("DriverReputation") < 0 && PlayerPrefs.GetInt("DriverLevel") > 1)
            {
                PlayerPrefs.SetFloat("DriverReputation", 1);
                PlayerPrefs.SetInt("DriverLevel", PlayerPrefs.GetInt("DriverLevel") - 1);
            }
            PlayerPrefs.Save();
            PassengersOnBoard--;
        }
        // Released 0.75 s later by MissionFailedCO, which also requests an interstitial ad.
        GGDriverReputationImgAnimator.SetBool("GGDriverReputationImgOut", true);
        StartCoroutine(MissionFailedCO());
        GAME_State = "NOT_HAVING_PASSENGERS";
        Btn_LeaveMissionPauseMenu.GetComponent<Button>().interactable = false;
        PassengersOnBoard = 0;
        // Type 0 also makes the running mission coroutine stop at its next tick.
        CurrentMissionType = 0;
        Mission3HealthImg.fillAmount = 0;
        Mission2FuelImg.fillAmount = 0;
        for (int i = 1; i < 5; i++)
        {
            MissionPanels[i].SetActive(false);
            InfoPanelMissions[i].SetActive(false);
        }
        MissionPanels[0].SetActive(true);
        InfoPanelMissions[0].SetActive(true);
        if (WantedTrainStop < 10)
            WantedTrainStopTemp = "0" + WantedTrainStop;
        else
            WantedTrainStopTemp = string.Empty + WantedTrainStop;
        WantedTrainStops[0] = UnityEngine.Random.Range(1, 6);
        WantedTrainStops[1] = UnityEngine.Random.Range(6, 11);
        WantedTrainStops[2] = UnityEngine.Random.Range(11, 16);
        PassengersOnStops[0] = UnityEngine.Random.Range(1, 6);
        PassengersOnStops[1] = UnityEngine.Random.Range(1, 6);
        PassengersOnStops[2] = UnityEngine.Random.Range(1, 6);
        Debug.Log("Stops: " + WantedTrainStops[0] + "(" + PassengersOnStops[0] + "), " + WantedTrainStops[1] + "(" + PassengersOnStops[1] + "), " + WantedTrainStops[2] + "(" + PassengersOnStops[2] + ")");
        TrainStops[WantedTrainStop].GetComponent<Renderer>().material = TrainStopsMats[0];
        TrainStops2D[WantedTrainStop].GetComponent<Renderer>().material = TrainStopsMats2D[0];
        TrainStops2D[WantedTrainStop].gameObject.layer = 16;
        TrainStops2D[WantedTrainStop].GetComponent<Animator>().runtimeAnimatorController = null;
        TrainStops_BuiltinMiniMap[WantedTrainStop].GetComponent<bl_MiniMapItem>().Size = 0;
        TrainStops_BuiltinMiniMap[WantedTrainStop].GetComponent<bl_MiniMapItem>().OffScreen = false;
        TrainStops_BuiltinMiniMap[WantedTrainStop].GetComponent<bl_MiniMapItem>().OffScreenSize = 0;
        TrainStops_BuiltinMiniMap2[WantedTrainStop].GetComponent<bl_MiniMapItem>().Size = 0;
        TrainStops_BuiltinMiniMap2[WantedTrainStop].GetComponent<bl_MiniMapItem>().OffScreen = false;
        TrainStops_BuiltinMiniMap2[WantedTrainStop].GetComponent<bl_MiniMapItem>().OffScreenSize = 0;
        for (int i = 1; i < 16; i++)
        {
            TrainStops[i].GetComponent<Renderer>().material = TrainStopsMats[0];
            TrainStops2D[i].GetComponent<Renderer>().material = TrainStopsMats2D[0];
            TrainStops2D[i].gameObject.layer = 16;
            TrainStops2D[i].GetComponent<Animator>().runtimeAnimatorController = null;
            TrainStops_BuiltinMiniMap[i].GetComponent<bl_MiniMapItem>().Size = 0;
            TrainStops_BuiltinMiniMap[i].GetComponent<bl_MiniMapItem>().OffScreen = false;
            TrainStops_BuiltinMiniMap[i].GetComponent<bl_MiniMapItem>().OffScreenSize = 0;
            TrainStops_BuiltinMiniMap2[i].GetComponent<bl_MiniMapItem>().Size = 0;
            TrainStops_BuiltinMiniMap2[i].GetComponent<bl_MiniMapItem>().OffScreen = false;
            TrainStops_BuiltinMiniMap2[i].GetComponent<bl_MiniMapItem>().OffScreenSize = 0;
        }
        // New pickups get the same markers as in Start.
        for (int t = 0; t < 3; t++)
        {
            TrainStops[WantedTrainStops[t]].GetComponent<Renderer>().material = TrainStopsMats[1];
            TrainStops2D[WantedTrainStops[t]].gameObject.layer = 17;
            TrainStops2D[WantedTrainStops[t]].GetComponent<Renderer>().material = TrainStopsMats2D[1];
            TrainStops_BuiltinMiniMap[WantedTrainStops[t]].GetComponent<bl_MiniMapItem>().Size = 15;
            TrainStops_BuiltinMiniMap[WantedTrainStops[t]].GetComponent<bl_MiniMapItem>().OffScreen = true;
            TrainStops_BuiltinMiniMap[WantedTrainStops[t]].GetComponent<bl_MiniMapItem>().OffScreenSize = 10;
            TrainStopsPassengersNumber[WantedTrainStops[t]].SetActive(true);
            TrainStopsPassengersNumber[WantedTrainStops[t]].GetComponent<Renderer>().material = TrainStopsPassengersNumberMats[PassengersOnStops[t]];
                if (WantedTrainStops[t] == 1 || WantedTrainStops[t] == 9 || WantedTrainStops[t] == 10)
                    TrainStops2D[WantedTrainStops[t]].GetComponent<Animator>().runtimeAnimatorController = TrainStopsAnimations2D[0];
                else
                    TrainStops2D[WantedTrainStops[t]].GetComponent<Animator>().runtimeAnimatorController = TrainStopsAnimations2D[1];
        }
    }

    private IEnumerator MissionFailedCO()
    {
        yield return new WaitForSeconds(0.75f);
        GGDriverReputationImgAnimator.SetBool("GGDriverReputationImgOut", false);
        AdsGO.ShowAd("Interstitial");
    }
    /// <summary>
    /// Sets every animator bool used in this class to false so no slide animation is left pending
    /// at start.
    /// </summary>
    private void AnimationsVariablesDefaultStates()
    {
        GGRightPanelAnimator.SetBool("GGRightPanelOut", false);
        GGTopPanelAnimator.SetBool("GGTopPanelOut", false);
        GGBottomPanelAnimator.SetBool("GGBottomPanelOut", false);
        GGLeftPanelAnimator.SetBool("GGLeftPanelOut", false);
        GGRightPanel2Animator.SetBool("GGRightPanel2Out", false);
        GGRightPanelAnimator.SetBool("GGRightPanelIn", false);
        GGTopPanelAnimator.SetBool("GGTopPanelIn", false);
        GGBottomPanelAnimator.SetBool("GGBottomPanelIn", false);
        GGLeftPanelAnimator.SetBool("GGLeftPanelIn", false);
        GGRightPanel2Animator.SetBool("GGRightPanel2In", false);
        GGMenuBtn1Animator.SetBool("GGMenuButtonsOut1", false);
        GGMenuBtn2Animator.SetBool("GGMenuButtonsOut2", false);
        GGMenuBtn3Animator.SetBool("GGMenuButtonsOut3", false);
        GGMenuBtn4Animator.SetBool("GGMenuButtonsOut4", false);
        GGMenuPopupAnimator.SetBool("GGMenuPopUpOut", false);
        GGInfoPanelAnimator.SetBool("GGInfoPanelOut", false);
        GGDriverReputationImgAnimator.SetBool("GGDriverReputationImg", false);
        GGDriverReputationImgAnimator.SetBool("GGDriverReputationImgOut", false);
        GGInfoBtnOuterAnimator.SetBool("GGInfoBtnOuterBool", false);
    }

    #endregion

    #region NamesOfCities

    /// <summary>
    /// Chooses the city names for the saved location from MyLocation.CountryAndCityNames, falling
    /// back to the "United States" entry, then writes them to the labels and billboards. The five
    /// billboard groups read indices 0 to 4, so every entry needs at least five names.
    /// </summary>
    private IEnumerator FillCityNamesArray()
    {
        yield return new WaitForSeconds(0.25f);
        if (MyLocation.CountryAndCityNames.ContainsKey(PlayerPrefs.GetString("MyLocation")))
            CityNamesTempArr = MyLocation.CountryAndCityNames[PlayerPrefs.GetString("MyLocation")];
        else
            CityNamesTempArr = MyLocation.CountryAndCityNames["United States"];
        // Writes one label per name, so CityNamesTxt needs at least as many entries as the name
        // array has.
        for (int i = 0; i < CityNamesTempArr.Length; i++)
        {
            CityNamesTxt[i].text = CityNamesTempArr[i];
        }
        for (int i = 0; i < BillBoardsCityName1Txt.Length; i++)
        {
            BillBoardsCityName1Txt[i].text = CityNamesTempArr[0];
        }
        for (int i = 0; i < BillBoardsCityName2Txt.Length; i++)
        {
            BillBoardsCityName2Txt[i].text = CityNamesTempArr[1];
        }
        for (int i = 0; i < BillBoardsCityName3Txt.Length; i++)
        {
            BillBoardsCityName3Txt[i].text = CityNamesTempArr[2];
        }
        for (int i = 0; i < BillBoardsCityName4Txt.Length; i++)
        {
            BillBoardsCityName4Txt[i].text = CityNamesTempArr[3];
        }
        for (int i = 0; i < BillBoardsCityName5Txt.Length; i++)
        {
            BillBoardsCityName5Txt[i].text = CityNamesTempArr[4];
        }
    }
    #endregion

    #region PassengersMovement

    /// <summary>
    /// Animates a passenger group in 17 steps of 0.4 units, 0.08 s apart: 6.8 units in about 1.4 s.
    /// For boarding, n chooses +x, −x, +z or −z; the group is then hidden for 10 s and put back at
    /// its start. For alighting, group 0 is turned to −90° and walks −x.
    /// </summary>
    private IEnumerator PassengersMovement(int n, bool PassengersOut, int PassengerGONumber)
    {
        GameObject PGroup = TrainStopsPassengers[PassengerGONumber];
        if (!PassengersOut)
        {
            Vector3 V3 = PGroup.transform.position;
            Vector3 V3Temp = V3;
            for (int i = 0; i < 17; i++)
            {
                yield return new WaitForSeconds(0.08f);
                if (n == 1)
                    V3.x += 0.4f;
                else if (n == 2)
                    V3.x -= 0.4f;
                else if (n == 3)
                    V3.z += 0.4f;
                else if (n == 4)
                    V3.z -= 0.4f;
                PGroup.transform.position = V3;
            }
            // After 10 s the boarding group reappears at its original position, so the stop looks
            // populated again.
            PGroup.SetActive(false);
            yield return new WaitForSeconds(10);
            PGroup.transform.position = V3Temp;
            PGroup.SetActive(true);
        }
        else
        {
            Vector3 V3InTrain = PGroup.transform.position;
            Vector3 V3InTrainTemp = V3InTrain;
            PGroup.SetActive(true);
            PGroup.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
            for (int i = 0; i < 17; i++)
            {
                yield return new WaitForSeconds(0.08f);
                V3InTrain.x -= 0.4f;
                PGroup.transform.position = V3InTrain;
                // Holds the train still while passengers walk out, by setting the speed to 0 on
                // every step.
                moveRef.ChangeSpeed(0);
            }
            PGroup.SetActive(false);
            PGroup.transform.position = V3InTrainTemp;
        }
    }
    #endregion
}
