/*
 * Runs a three-screen main menu: a first screen with quit, sound and music controls, a train
 * screen where one of three trains is viewed, bought, upgraded and recoloured, and a location
 * screen that starts gameplay. Money, owned trains, per-train engine, accuracy and look levels,
 * and the sound and music settings live in PlayerPrefs; PlayerPrefsCheck in Start fills in any
 * missing keys before anything reads them. Screen changes set Animator bools first, then use
 * coroutines with fixed WaitForSeconds delays to switch GameObjects on or off once the animations
 * have had time to play. Shared counters (TrainSelected, UpgradingOptionSelected, the three RPanel
 * image counts, the per-train color counts and LocationImgCount) decide which nested switch branch
 * each handler takes. Handlers therefore rely on the order the UI allows: a panel is opened before
 * its next, previous or buy buttons are used, and a train and location are chosen before play.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Advertisements;

/// <summary>
/// MonoBehaviour whose public fields are wired in the scene and whose public Btn_ methods are meant
/// as button callbacks; private counters hold the menu's current position between those callbacks.
/// </summary>
public class MainMenu : MonoBehaviour {
	
	/// <summary>
	/// The three train models. ShowSelectedTrain and the next and previous train handlers keep at
	/// most one of them active while the train screen is open.
	/// </summary>
	public GameObject Train1, Train2, Train3;
	
	/// <summary>
	/// Indexed by train number minus one: train 2 reads element 1 and train 3 reads element 2. The
	/// array is created in Start, so no handler may run before Start.
	/// </summary>
	private int[] TrainPrice; //==========1,2,3==========
	public GameObject Btn_BuyTrain;
	
	public GameObject Menu1, Menu2, Menu3;
	
	public GameObject RPanel1, RPanel2, RPanel3;
	/// <summary>
	/// Arrays are named T{train}RPanel{panel}Img. Each needs three elements, because the hiding
	/// loops run i from 0 to 2. Element k is the image shown when that panel's count is k+1.
	/// </summary>
	public GameObject []T1RPanel1Img, T1RPanel2Img, T1RPanel3Img;
	public GameObject []T2RPanel1Img, T2RPanel2Img, T2RPanel3Img;
	public GameObject []T3RPanel1Img, T3RPanel2Img, T3RPanel3Img;
	/// <summary>
	/// Position inside the engine, accuracy and look panels. It is 1-based, kept between 1 and 3 by
	/// the switch guards in the next and previous handlers, and put back to 1 by each back handler
	/// and by the screen changes.
	/// </summary>
	private int RPanel1ImgCount = 1, RPanel2ImgCount = 1, RPanel3ImgCount = 1;
	
	/// <summary>
	/// Indexed by image position minus one. The next handlers show the price at [count] before
	/// incrementing, and the buy handlers charge [count-1], so both point at the same entry for the
	/// image on screen.
	/// </summary>
	private int[] T1RPanel1ImgPrice, T1RPanel2ImgPrice, T1RPanel3ImgPrice; //===1,2,3=====
	private int[] T2RPanel1ImgPrice, T2RPanel2ImgPrice, T2RPanel3ImgPrice; //===1,2,3=====
	private int[] T3RPanel1ImgPrice, T3RPanel2ImgPrice, T3RPanel3ImgPrice; //===1,2,3=====
	
	/// <summary>
	/// Overlay panels for the look color picker, at least two per train. The number of active
	/// panels plus one equals that train's color count.
	/// </summary>
	public GameObject []T1RPanel3ImgColorPanels, T2RPanel3ImgColorPanels, T3RPanel3ImgColorPanels;
	/// <summary>
	/// Color position per train, cycling 1 to 3. No shown code resets it, so each train keeps its
	/// own position when the player switches trains or leaves the screen.
	/// </summary>
	private int T1RPanel3ImgColorCount = 1, T2RPanel3ImgColorCount = 1, T3RPanel3ImgColorCount = 1;
	/// <summary>
	/// Train1Mats and Train3Mats are read at indices 0 to 2. Train2Mats is read at 0 to 5, because
	/// each train 2 color swaps two material slots.
	/// </summary>
	public Material []Train1Mats, Train2Mats, Train3Mats;
	/// <summary>
	/// Index 0, 1 and 2 match trains 1, 2 and 3. Each object must carry a Renderer, which
	/// Btn_SelectColor_Pressed fetches.
	/// </summary>
	public GameObject []TrainsOnWhichMatsAreToBeApplied;
	
	public GameObject Btn_BuyModification;
	public GameObject RPanelFULLCover; //==========RPanel 1,2 or 3 full cover be disabled after player unlocks them==========
	/// <summary>
	/// Turned on by the next-modification handler when look image 3 is not yet owned. It is turned
	/// off on purchase, on every previous-modification press and on every train switch.
	/// </summary>
	public GameObject RPanelColorCover; //==========To lock the RPanel 3 Color Selection==========
	
	public GameObject AllLocationsCover; //==========Location Panel show animation==========
	public GameObject []LocationImg; //==========Location Image Button==========
	/// <summary>
	/// Location shown on the location screen, 1 to 3. Btn_PlayGame_Pressed turns only positions 1
	/// and 2 into a stored location number.
	/// </summary>
	private int LocationImgCount = 1;
	
	public GameObject QuitPanel, QuitPanel_Img;
	public GameObject Btn_TrainSelection; //==========train selecton btn at a perticular time==========
	
	public GameObject[] Btn_Sound, Btn_Music; //=========0 for on, 1 for off==========
	
	public GameObject LocationPlayBackBtnsCover;
	
	public GameObject MMQuitYesBlackFadeIn;
	
	public GameObject[] Btns_TrainSelection;
	public GameObject[] Btns_EngineSelection, Btns_AccuracySelection, Btns_LookSelection;
	public GameObject[] Btns_LocationSelection;
	public GameObject Panel_WifiAndLocation;
	
	public GameObject Panel_FadeOutWhenQuit;
	
	//=========Train Animations===========
	public Animator BigToSmallAnimator, OverAllPanelAnimator, MMTrainSelectionPanelsAnimator, MMLocationsAnimation, MMQuitMenuAnimator, MMQuitBtnAnimator, MMQuitMenuImgAnimator, MMQuitPanelAnimator;
	/// <summary>
	/// The next, previous and buy modification handlers switch on this value, so while it is 0 they
	/// only play the click sound.
	/// </summary>
	private int UpgradingOptionSelected; //==========[1 for engine], [2 for accuracy], [3 for look], [0 for none]==========
	
	public GameObject TrainSelectionCam;
	
	public Text TopPanel1_MyMoneyTxt, TopPanel2_MyMoneyTxt;
	public Text TopPanel1_DriverLevelTxt, TopPanel2_DriverLevelTxt;
	public Text TrainPriceTxt, ModificationPriceTxt;
	public Text SelectedTrainTxt, RPanel1ImgCountTxt, RPanel2ImgCountTxt, RPanel3ImgCountTxt; //New for testing==========
	
	public AudioSource MainMenuBgMusicAS; //==========<<<<<<<< Use for MUSIC >>>>>>>>>>==========
	public AudioSource ButtonClickAS; //==========<<<<<<<<<<< Use for SOUND >>>>>>>>>>>>> ==========
	public AudioSource TrainBuyAS, TrainBuyMissAS; //==========<<<<<<<< Use for SOUND >>>>>>>>>>==========
	
	public ParticleSystem[] PS;
	
	/// <summary>
	/// Train shown on the train screen, 1 to 3. Only the next and previous train handlers change
	/// it, one step at a time, and they have no branch past either end.
	/// </summary>
	private int TrainSelected = 1;
	/// <summary>
	/// Static, so the value survives the Application.LoadLevel call in Btn_PlayGame_Pressed, while
	/// instance fields of this menu do not. It stays 0 until a play press with location 1 or 2.
	/// </summary>
	public static int LocationInt = 0;
	
	/// <summary>
	/// Looked up once in Start. The quit handler and the train selection coroutine call ShowAd on
	/// it without a null check, so a scene without that component would make those paths throw.
	/// </summary>
	private GoogleMobileAdsDemoScript AdsGO; // ==================AdMob====================
	
	void Start () {
		
		// Must run first. SoundCheck and MusicCheck below read SOUND and MUSIC, and
		// PlayerPrefs.GetInt returns 0 for a missing key. Without the defaults written here, a
		// first run would start muted and paused instead of with the default value of 1.
		PlayerPrefsCheck();
		
		// The float is concatenated and ".00" is appended as text, so 1250 shows as "$1250.00".
		// GUITextUpdate repeats these four assignments after each purchase.
		TopPanel1_MyMoneyTxt.text = "$" + PlayerPrefs.GetFloat("MyMoney") + ".00";
		TopPanel2_MyMoneyTxt.text = "$" + PlayerPrefs.GetFloat("MyMoney") + ".00";
		
		TopPanel1_DriverLevelTxt.text = PlayerPrefs.GetInt("DriverLevel").ToString();
		TopPanel2_DriverLevelTxt.text = PlayerPrefs.GetInt("DriverLevel").ToString();
		
		// Only the first menu is switched on here. Menu2 and Menu3 keep whatever active state the
		// scene gives them.
		Menu1.SetActive(true);
		
		// Must be filled before any next, previous or buy handler runs, because those index these
		// arrays directly.
		TrainPrice = new int[4] {0, 500, 1500, 5000}; //===========Train Price array==========
		
		// Engine and accuracy start at level 1 in PlayerPrefsCheck, so entry 0 (price 0) is never
		// charged. The first engine purchase charges 200 and the second 500.
		T1RPanel1ImgPrice = new int[3] {0, 200, 500}; //==========Train1 Panel1 Engine / Price array==========
		T1RPanel2ImgPrice = new int[3] {0, 100, 400}; //==========Train1 Panel2 Accuracy / Price array==========
		// Look prices start at index 0 with a nonzero value, because the look buy handler charges
		// [0] when the first look image is shown and the stored look level is 0.
		T1RPanel3ImgPrice = new int[3] {250, 500, 1500}; //==========Train1 Panel3 Color / Price array==========
		
		T2RPanel1ImgPrice = new int[3] {0, 200, 500}; //==========Train2 Panel1 Engine / Price array==========
		T2RPanel2ImgPrice = new int[3] {0, 100, 400}; //==========Train2 Panel2 Accuracy / Price array==========
		T2RPanel3ImgPrice = new int[3] {250, 500, 1500}; //==========Train2 Panel3 Color / Price array==========
		
		T3RPanel1ImgPrice = new int[3] {0, 200, 500}; //==========Train3 Panel1 Engine / Price array==========
		T3RPanel2ImgPrice = new int[3] {0, 100, 400}; //==========Train3 Panel2 Accuracy / Price array==========
		T3RPanel3ImgPrice = new int[3] {250, 500, 1500}; //==========Train3 Panel3 Color / Price array==========
		
		SoundCheck();
		MusicCheck();
		
		// All trains start hidden. ShowSelectedTrain reveals one when the train screen opens.
		Train1.SetActive(false);
		Train2.SetActive(false);
		Train3.SetActive(false);
		
		// Puts every Animator bool this script uses into a known false state, so the first
		// transitions start from the same conditions on every load.
		AnimationsVariablesDefaultStates();
		
		// The train selection button appears 0.5 seconds after load.
		StartCoroutine(EnableTrainSelectionBtnCO());
		
		// Both particle systems are stopped here and restarted later at random times by PSCO1 and
		// PSCO2.
		PS[0].Stop();
		PS[1].Stop();
		
		StartCoroutine(PSCO1());
		StartCoroutine(PSCO2());
		
		StartCoroutine(WifiAndLocationCO());
		
		// FindObjectOfType returns the first active instance it finds, or null when there is none.
		AdsGO = FindObjectOfType<GoogleMobileAdsDemoScript>(); // ==================AdMob====================
		
	}
	
	IEnumerator WifiAndLocationCO(){
		// The wifi and location notice appears 2 seconds after load. Btn_WifiAndLocationOK_Pressed
		// hides it.
		yield return new WaitForSeconds(2f);
		Panel_WifiAndLocation.SetActive(true);
	}
	
	void Update () {
		
		// Rewrites the on-screen counters every frame, so the shown values always match the
		// current TrainSelected and image counts without each handler updating them.
		SelectedTrainTxt.text = TrainSelected.ToString();//New for testing==========
		
		RPanel1ImgCountTxt.text = RPanel1ImgCount.ToString();//New for testing==========
		RPanel2ImgCountTxt.text = RPanel2ImgCount.ToString();//New for testing==========
		RPanel3ImgCountTxt.text = RPanel3ImgCount.ToString();//New for testing==========
		
		// GetKeyDown is true only on the frame the key goes down, so a held key opens the panel once.
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Escape drives the same quit panel animations as Btn_Quit_Pressed but shows no ad.
			// Because GetKeyDown is used, each press starts the sequence once.
			ButtonClickAS.Play();
			QuitPanel.SetActive(true);
			// Each RTL/LTR pair is always set to opposite values, so only one of the two
			// transition conditions holds on the Animator at a time.
			MMQuitBtnAnimator.SetBool("QuitBtnRTL", true);
			MMQuitBtnAnimator.SetBool("QuitBtnLTR", false);
			
			MMQuitMenuImgAnimator.SetBool("QuitMenuImgLTR", false);
			MMQuitMenuAnimator.SetBool("QuitMenuSmall", false);
		}
		
	}
	
	//===========2.Menu 1===========
	public void Btn_Share_Pressed(){
		// Only plays the click sound.
		ButtonClickAS.Play();
	}
	
	/// <summary>
	/// Opens the quit panel by activating it and setting the same bools as the Escape path. The ad
	/// is requested after the animations are set.
	/// </summary>
	public void Btn_Quit_Pressed(){
		ButtonClickAS.Play();
		QuitPanel.SetActive(true);
		MMQuitBtnAnimator.SetBool("QuitBtnRTL", true);
		MMQuitBtnAnimator.SetBool("QuitBtnLTR", false);
		
		MMQuitMenuImgAnimator.SetBool("QuitMenuImgLTR", false);
		MMQuitMenuAnimator.SetBool("QuitMenuSmall", false);
		
		// Throws if AdsGO was not found in Start.
		AdsGO.ShowAd("Interstitial"); // ==================AdMob====================
	}
	
	/// <summary>
	/// Confirms quitting: a black fade object is enabled, the spiral animation runs, and the panel
	/// image is hidden at once.
	/// </summary>
	public void Btn_Quit_Yes_Pressed(){
		ButtonClickAS.Play();
		MMQuitYesBlackFadeIn.SetActive(true);
		MMQuitMenuAnimator.SetBool("QuitMenuSmallSpiral", true);
		
		QuitPanel_Img.SetActive(false);
		
		// Quitting waits 1 second so the fade and spiral can play before the application closes.
		StartCoroutine(Btn_Quit_Yes_PressedCO());
		
	}
	
	IEnumerator Btn_Quit_Yes_PressedCO(){
		yield return new WaitForSeconds(1f);
		// Application.Quit has no effect inside the Unity editor, so this path only closes built
		// players.
		Application.Quit();
	}
	
	/// <summary>
	/// Reverses the quit panel animations. The panel itself stays active until the coroutine below
	/// turns it off after 1 second.
	/// </summary>
	public void Btn_Quit_No_Pressed(){
		ButtonClickAS.Play();
		MMQuitBtnAnimator.SetBool("QuitBtnRTL", false);
		MMQuitBtnAnimator.SetBool("QuitBtnLTR", true);
		
		MMQuitMenuImgAnimator.SetBool("QuitMenuImgLTR", true);
		MMQuitMenuAnimator.SetBool("QuitMenuSmall", true);
		
		// Only AnimationsVariablesDefaultStates, called from Start, sets this bool back to false.
		MMQuitPanelAnimator.SetBool("MMQuitPanelOff", true);
		
		StartCoroutine(Btn_Quit_No_PressedCO());
	}
	
	IEnumerator Btn_Quit_No_PressedCO(){
		yield return new WaitForSeconds(1f);
		// Deactivating the panel after the delay lets the closing animation finish while the panel
		// is still visible.
		QuitPanel.SetActive(false);
	}
	
	//=========3.MENU 2===========
	public void Btn_TrainSelection_Pressed(){
		// The selected train is shown, as TrainSelected stands.
		BigToSmallAnimator.SetBool("BigToSmallBool", true);
		// The two bools are set to opposite values so the shrink transition is the only one that
		// fires. The coroutine clears BigToSmallBool later.
		BigToSmallAnimator.SetBool("SmallToBigBool", false);
		// Shows the train matching TrainSelected as it was when the screen was last left;
		// TrainSelected is never reset to 1.
		ShowSelectedTrain();
		StartCoroutine(Btn_TrainSelection_PressedCO());
	}
	
	/// <summary>
	/// Any value other than 1 or 2 shows Train3. It only activates; hiding the other trains is left
	/// to the callers and coroutines.
	/// </summary>
	void ShowSelectedTrain(){
		if(TrainSelected == 1)
			Train1.SetActive(true);
		else if(TrainSelected == 2)
			Train2.SetActive(true);
		else
			Train3.SetActive(true);
	}
	
	/// <summary>
	/// Timeline from the press: ad at 0s, panel slide and camera at 0.3s, click sound at 0.8s,
	/// button hidden and BigToSmallBool cleared at 1.55s, and the camera Animator frozen at 2.8s.
	/// </summary>
	IEnumerator Btn_TrainSelection_PressedCO(){
		AdsGO.ShowAd("Unity");  // ==================AdMob====================
		yield return new WaitForSeconds(0.3f);
		OverAllPanelAnimator.SetBool("Panel2_Backward", false);
		OverAllPanelAnimator.SetBool("Panel3_Backward", false);
		OverAllPanelAnimator.SetBool("Panel2_Forward", false);
		// The other three panel bools are cleared first, so Panel1_Forward is the only true panel
		// condition when the slide starts.
		OverAllPanelAnimator.SetBool("Panel1_Forward", true);
		TrainSelectionCam.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		ButtonClickAS.Play();
		yield return new WaitForSeconds(0.75f);
		// The entry button is hidden only after the transition has played. A second press during
		// the first 1.55 seconds would start another copy of this coroutine.
		Btn_TrainSelection.SetActive(false);
		BigToSmallAnimator.SetBool("BigToSmallBool", false);
		yield return new WaitForSeconds(1.25f);
		// Turning off the camera's Animator stops it updating, so the camera stays where the intro
		// move ended. The back handlers turn it on again before leaving.
		TrainSelectionCam.GetComponent<Animator>().enabled = false;
	}
	
	/// <summary>
	/// Moves from the train screen to the location screen. It first puts every upgrade panel of
	/// every train back to its first image, so the train screen reopens clean.
	/// </summary>
	public void Btn_LevelSelection_Pressed(){
		ButtonClickAS.Play();
		
		// Element 0 of each selection pair is made non-interactable and element 1 interactable,
		// the same state the upgrade panels have when their count is 1.
		Btns_EngineSelection[0].GetComponent<Button>().interactable = false;
		Btns_EngineSelection[1].GetComponent<Button>().interactable = true;
		Btns_AccuracySelection[0].GetComponent<Button>().interactable = false;
		Btns_AccuracySelection[1].GetComponent<Button>().interactable = true;
		Btns_LookSelection[0].GetComponent<Button>().interactable = false;
		Btns_LookSelection[1].GetComponent<Button>().interactable = true;
		
		// The panels are switched off at once, without the 1-second coroutine the upgrade back
		// buttons use.
		RPanel1.SetActive(false);
		RPanel2.SetActive(false);
		RPanel3.SetActive(false);
		
		// Only images 1 and 2 are hidden. Image 0 of each panel stays active but is not seen,
		// because its panel is now off.
		T1RPanel1Img[1].SetActive(false);
		T1RPanel1Img[2].SetActive(false);
		T2RPanel1Img[1].SetActive(false);
		T2RPanel1Img[2].SetActive(false);
		T3RPanel1Img[1].SetActive(false);
		T3RPanel1Img[2].SetActive(false);
		
		T1RPanel2Img[1].SetActive(false);
		T1RPanel2Img[2].SetActive(false);
		T2RPanel2Img[1].SetActive(false);
		T2RPanel2Img[2].SetActive(false);
		T3RPanel2Img[1].SetActive(false);
		T3RPanel2Img[2].SetActive(false);
		
		T1RPanel3Img[1].SetActive(false);
		T1RPanel3Img[2].SetActive(false);
		T2RPanel3Img[1].SetActive(false);
		T2RPanel3Img[2].SetActive(false);
		T3RPanel3Img[1].SetActive(false);
		T3RPanel3Img[2].SetActive(false);
		
		// Resetting the counts keeps them matched to the visible first images. The next and
		// previous handlers assume count 1 means image 0 is showing.
		RPanel1ImgCount = 1;
		RPanel2ImgCount = 1;
		RPanel3ImgCount = 1;
		
		StartCoroutine(Btn_LevelSelection_PressedCO());
		
		OverAllPanelAnimator.SetBool("Panel1_Forward", false);
		OverAllPanelAnimator.SetBool("Panel2_Backward", false);
		OverAllPanelAnimator.SetBool("Panel3_Backward", false);
		// Cleared first as in the other screen changes, so only Panel2_Forward is true.
		OverAllPanelAnimator.SetBool("Panel2_Forward", true);
	}
	
	IEnumerator Btn_LevelSelection_PressedCO(){
		yield return new WaitForSeconds(0.5f);
		// Shown after 0.5 seconds, once the panel slide has started.
		AllLocationsCover.SetActive(true);
		// Switching the cover off and on makes it go through a fresh activation. The same toggle
		// is used whenever the location image changes.
		LocationPlayBackBtnsCover.SetActive(false);
		LocationPlayBackBtnsCover.SetActive(true);
		yield return new WaitForSeconds(1f);
		// The camera and all trains are switched off 1.5 seconds after the press, once the train
		// screen has slid away.
		TrainSelectionCam.SetActive(false);
		Train1.SetActive(false);
		Train2.SetActive(false);
		Train3.SetActive(false);
	}
	
	/// <summary>
	/// Returns from the train screen to the first menu. It performs the same upgrade panel reset as
	/// Btn_LevelSelection_Pressed, then plays the grow animation and slides back.
	/// </summary>
	public void Btn_TrainSelection_Back_Pressed(){
		ButtonClickAS.Play();
		
		Btns_EngineSelection[0].GetComponent<Button>().interactable = false;
		Btns_EngineSelection[1].GetComponent<Button>().interactable = true;
		Btns_AccuracySelection[0].GetComponent<Button>().interactable = false;
		Btns_AccuracySelection[1].GetComponent<Button>().interactable = true;
		Btns_LookSelection[0].GetComponent<Button>().interactable = false;
		Btns_LookSelection[1].GetComponent<Button>().interactable = true;
		
		RPanel1.SetActive(false);
		RPanel2.SetActive(false);
		RPanel3.SetActive(false);
		
		T1RPanel1Img[1].SetActive(false);
		T1RPanel1Img[2].SetActive(false);
		T2RPanel1Img[1].SetActive(false);
		T2RPanel1Img[2].SetActive(false);
		T3RPanel1Img[1].SetActive(false);
		T3RPanel1Img[2].SetActive(false);
		
		T1RPanel2Img[1].SetActive(false);
		T1RPanel2Img[2].SetActive(false);
		T2RPanel2Img[1].SetActive(false);
		T2RPanel2Img[2].SetActive(false);
		T3RPanel2Img[1].SetActive(false);
		T3RPanel2Img[2].SetActive(false);
		
		T1RPanel3Img[1].SetActive(false);
		T1RPanel3Img[2].SetActive(false);
		T2RPanel3Img[1].SetActive(false);
		T2RPanel3Img[2].SetActive(false);
		T3RPanel3Img[1].SetActive(false);
		T3RPanel3Img[2].SetActive(false);
		
		RPanel1ImgCount = 1;
		RPanel2ImgCount = 1;
		RPanel3ImgCount = 1;
		
		StartCoroutine(Btn_TrainSelection_Back_PressedCO());
		
		// BigToSmallBool was already cleared by the selection coroutine, so SmallToBigBool is the
		// only true condition on this Animator.
		BigToSmallAnimator.SetBool("SmallToBigBool", true);
		
		OverAllPanelAnimator.SetBool("Panel1_Forward", false);
		OverAllPanelAnimator.SetBool("Panel2_Forward", false);
		OverAllPanelAnimator.SetBool("Panel3_Backward", false);
		OverAllPanelAnimator.SetBool("Panel2_Backward", true);
		
		// The train selection button comes back 0.75 seconds after the press, as at startup.
		StartCoroutine(EnableTrainSelectionBtnCO2());
	}
	
	IEnumerator Btn_TrainSelection_Back_PressedCO(){
		yield return new WaitForSeconds(1.5f);
		// Trains are hidden 1.5 seconds after the press, once the screen has slid out.
		Train1.SetActive(false);
		Train2.SetActive(false);
		Train3.SetActive(false);
		// The Animator is re-enabled, after being frozen by the selection coroutine, so the next
		// entry can play the camera move again. The camera object is then switched off 1 second
		// later.
		TrainSelectionCam.GetComponent<Animator>().enabled = true;
		yield return new WaitForSeconds(1f);
		TrainSelectionCam.SetActive(false);
	}
	
	/// <summary>
	/// Returns from the location screen to the train screen. The camera and the selected train are
	/// restored at once, and the location screen is reset to its first image after a delay.
	/// </summary>
	public void Btn_LevelSelection_Back_Pressed(){
		ButtonClickAS.Play();
		
		// Puts the location buttons in the state used when location 1 is shown: element 0 off,
		// elements 1 and 2 on.
		Btns_LocationSelection[0].GetComponent<Button>().interactable = false;
		Btns_LocationSelection[1].GetComponent<Button>().interactable = true;
		Btns_LocationSelection[2].GetComponent<Button>().interactable = true;
		
		// The camera and its Animator are both re-enabled, because Btn_LevelSelection_PressedCO
		// switched the camera off.
		TrainSelectionCam.SetActive(true);
		TrainSelectionCam.GetComponent<Animator>().enabled = true;
		StartCoroutine(Btn_LevelSelection_Back_PressedCO());
		// The selected train is shown again on return.
		ShowSelectedTrain();
		
		// Cleared first so Panel3_Backward is the only true panel condition.
		OverAllPanelAnimator.SetBool("Panel1_Forward", false);
		OverAllPanelAnimator.SetBool("Panel2_Forward", false);
		OverAllPanelAnimator.SetBool("Panel2_Backward", false);
		OverAllPanelAnimator.SetBool("Panel3_Backward", true);
	}
	
	IEnumerator Btn_LevelSelection_Back_PressedCO(){
		yield return new WaitForSeconds(1f);
		// After 1 second the location screen is covered and reset to image 0. LocationImgCount is
		// set back to 1 to match that image.
		AllLocationsCover.SetActive(false);
		LocationImg[0].SetActive(true);
		LocationImg[1].SetActive(false);
		LocationImg[2].SetActive(false);
		LocationImgCount = 1;
		yield return new WaitForSeconds(2.5f);
		// The camera Animator is frozen 3.5 seconds after the press, long enough for the return
		// move to finish.
		TrainSelectionCam.GetComponent<Animator>().enabled = false;
	}
	
	/// <summary>
	/// Starts gameplay. It stores the chosen location first, then loads scene build index 1 only if
	/// the current train is owned.
	/// </summary>
	public void Btn_PlayGame_Pressed(){
		ButtonClickAS.Play();
		
		// Position 3 has no branch, so LocationInt and the stored LocationNumber keep their
		// previous values (0 on a fresh install) when location 3 is chosen.
		if(LocationImgCount == 1){
			LocationInt = 1;
			PlayerPrefs.SetInt("LocationNumber", 1);
			// Saved at once, so the location is stored even when the owned check below fails and
			// no scene loads.
			PlayerPrefs.Save();
		}
		
		else if(LocationImgCount == 2){
			LocationInt = 2;
			PlayerPrefs.SetInt("LocationNumber", 2);
			PlayerPrefs.Save();
		}
		
		// Ownership is PlayerPrefs "TrainN" equal to 1. For example, with TrainSelected 2 and
		// Train2 still 0, nothing loads and the press only plays the click and saves the location.
		switch(TrainSelected){
			case 1:{
				if(PlayerPrefs.GetInt("Train1") == 1){
					PlayerPrefs.SetInt("SelectedTrain", 1);
					// Loads the scene at build index 1. SelectedTrain is written just before the
					// load and is the value the loaded scene can read back from PlayerPrefs.
					Application.LoadLevel(1);
				}
				break;
			}
			
			case 2:{
				if(PlayerPrefs.GetInt("Train2") == 1){
					PlayerPrefs.SetInt("SelectedTrain", 2);
					Application.LoadLevel(1);
				}
				break;
			}
			
			case 3:{
				if(PlayerPrefs.GetInt("Train3") == 1){
					PlayerPrefs.SetInt("SelectedTrain", 3);
					Application.LoadLevel(1);
				}
				break;
			}
		}
		
	}
	
	/// <summary>
	/// Steps the train screen one train to the left. When TrainSelected is 1, no case matches, so
	/// only the click and the selection button reset happen.
	/// </summary>
	public void Btn_PreviousTrain_Pressed(){
		ButtonClickAS.Play();
		
		//First of All Reset Selection before moving to next train screen
		Btns_EngineSelection[0].GetComponent<Button>().interactable = false;
		// Every upgrade panel is closed on a train switch, so its next and previous buttons are
		// put back to the count-1 state first.
		Btns_EngineSelection[1].GetComponent<Button>().interactable = true;
		Btns_AccuracySelection[0].GetComponent<Button>().interactable = false;
		Btns_AccuracySelection[1].GetComponent<Button>().interactable = true;
		Btns_LookSelection[0].GetComponent<Button>().interactable = false;
		Btns_LookSelection[1].GetComponent<Button>().interactable = true;
		
		// Only 2 to 1 and 3 to 2 are handled, so TrainSelected cannot drop below 1.
		switch(TrainSelected){
			case 2:{ //========Means moving from 2 to 1.
				// Element 0 is disabled only while train 1 is shown and element 1 only while train
				// 3 is shown. Moving to train 1 disables element 0.
				Btns_TrainSelection[0].GetComponent<Button>().interactable = false;
				Btns_TrainSelection[1].GetComponent<Button>().interactable = true;
				RPanelColorCover.SetActive(false);
				if(PlayerPrefs.GetInt("Train1") == 0){
					// The full cover hides the upgrade panels while the train being moved to is
					// not owned.
					RPanelFULLCover.SetActive(true);
				}
				
				else{
					RPanelFULLCover.SetActive(false);
				}
				
				// Each back call plays the click again, hides the buy button, resets its count and
				// starts a delayed hide. The delayed hide reads TrainSelected after 1 second, when
				// it already holds the new train.
				Btn_Engine_Back_Pressed();
				Btn_Accuracy_Back_Pressed();
				Btn_Look_Back_Pressed();
				
				// Hides the old train's panel images now, because the delayed hides started above
				// will act on the new train instead.
				for(int i=0; i<3; i++){
					T2RPanel1Img[i].SetActive(false);
					T2RPanel2Img[i].SetActive(false);
					T2RPanel3Img[i].SetActive(false);
				}
				
				// The decrement comes after the back calls and loop, which still need the old
				// value to hide the old train's images.
				TrainSelected--;
				Train2.SetActive(false);
				Train1.SetActive(true);
				
				if(PlayerPrefs.GetInt("Train1") == 0){
					// Switching the button off and on gives it a fresh activation each time a
					// locked train comes into view.
					Btn_BuyTrain.SetActive(false);
					Btn_BuyTrain.SetActive(true);
					// Train 1 is owned by default in PlayerPrefsCheck, so this branch only runs if
					// Train1 has been set to 0.
					TrainPriceTxt.text = "$" + TrainPrice[0] +".00"; //==========TrainPrice1 = 0============
				}
				
				else{
					Btn_BuyTrain.SetActive(false);
				}
				break;
			}
			
			case 3:{ //========Means moving from 3 to 2.
				// Moving to train 2, a middle train, makes both selection buttons interactable.
				Btns_TrainSelection[0].GetComponent<Button>().interactable = true;
				Btns_TrainSelection[1].GetComponent<Button>().interactable = true;
				RPanelColorCover.SetActive(false);
				if(PlayerPrefs.GetInt("Train2") == 0){
					RPanelFULLCover.SetActive(true);
				}
				
				else{
					RPanelFULLCover.SetActive(false);
				}
				
				Btn_Engine_Back_Pressed();
				Btn_Accuracy_Back_Pressed();
				Btn_Look_Back_Pressed();
				
				for(int i=0; i<3; i++){
					T3RPanel1Img[i].SetActive(false);
					T3RPanel2Img[i].SetActive(false);
					T3RPanel3Img[i].SetActive(false);
				}
				
				// Same order as the 2 to 1 case: back calls and image hiding run before
				// TrainSelected changes.
				TrainSelected--;
				Train3.SetActive(false);
				Train2.SetActive(true);
				
				if(PlayerPrefs.GetInt("Train2") == 0){
					Btn_BuyTrain.SetActive(false);
					Btn_BuyTrain.SetActive(true);
					// Train 2 is priced at TrainPrice[1], shown as "$500.00".
					TrainPriceTxt.text = "$" + TrainPrice[1] +".00"; //==========TrainPrice2 = 1============
				}
				
				else{
					Btn_BuyTrain.SetActive(false);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Steps the train screen one train to the right, mirroring Btn_PreviousTrain_Pressed. When
	/// TrainSelected is 3, only the click and the selection button reset happen.
	/// </summary>
	public void Btn_NextTrain_Pressed(){
		ButtonClickAS.Play();
		
		//First of All Reset Selection before moving to next train screen
		Btns_EngineSelection[0].GetComponent<Button>().interactable = false;
		Btns_EngineSelection[1].GetComponent<Button>().interactable = true;
		Btns_AccuracySelection[0].GetComponent<Button>().interactable = false;
		Btns_AccuracySelection[1].GetComponent<Button>().interactable = true;
		Btns_LookSelection[0].GetComponent<Button>().interactable = false;
		Btns_LookSelection[1].GetComponent<Button>().interactable = true;
		
		// Only 1 to 2 and 2 to 3 are handled, so TrainSelected cannot rise above 3.
		switch(TrainSelected){
			
			case 1:{ //======Means we are on Train Menu 1 and moving to Train Menu 2.
				Btns_TrainSelection[0].GetComponent<Button>().interactable = true;
				Btns_TrainSelection[1].GetComponent<Button>().interactable = true;
				RPanelColorCover.SetActive(false);
				// The cover is set from the ownership of the train being moved to, not the one
				// being left.
				if(PlayerPrefs.GetInt("Train2") == 0){
					RPanelFULLCover.SetActive(true);
				}
				
				else{
					RPanelFULLCover.SetActive(false);
				}
				
				// As in the previous handler, the delayed hides started here will act on the new
				// train, so the loop below hides train 1's images directly.
				Btn_Engine_Back_Pressed();
				Btn_Accuracy_Back_Pressed();
				Btn_Look_Back_Pressed();
				
				for(int i=0; i<3; i++){
					T1RPanel1Img[i].SetActive(false);
					T1RPanel2Img[i].SetActive(false);
					T1RPanel3Img[i].SetActive(false);
				}
				
				// Incremented only after the old train's images are hidden.
				TrainSelected++;
				Train1.SetActive(false);
				Train2.SetActive(true);
				
				if(PlayerPrefs.GetInt("Train2") == 0){
					Btn_BuyTrain.SetActive(false);
					Btn_BuyTrain.SetActive(true);
					// Train 2's price text, from TrainPrice[1].
					TrainPriceTxt.text = "$" + TrainPrice[1] +".00"; //==========TrainPrice2 = 1============
				}
				
				else{
					Btn_BuyTrain.SetActive(false);
				}
				break;
			}
			
			case 2:{ //======Means we are on Train Menu 2 and moving to Train Menu 3.
				Btns_TrainSelection[0].GetComponent<Button>().interactable = true;
				// Arriving at train 3 disables element 1, so there is no further next step.
				Btns_TrainSelection[1].GetComponent<Button>().interactable = false;
				RPanelColorCover.SetActive(false);
				if(PlayerPrefs.GetInt("Train3") == 0){
					RPanelFULLCover.SetActive(true);
				}
				
				else{
					RPanelFULLCover.SetActive(false);
				}
				
				Btn_Engine_Back_Pressed();
				Btn_Accuracy_Back_Pressed();
				Btn_Look_Back_Pressed();
				
				for(int i=0; i<3; i++){
					T2RPanel1Img[i].SetActive(false);
					T2RPanel2Img[i].SetActive(false);
					T2RPanel3Img[i].SetActive(false);
				}
				
				TrainSelected++;
				Train2.SetActive(false);
				Train3.SetActive(true);
				
				// Train 3 uses TrainPrice[2], shown as "$1500.00".
				if(PlayerPrefs.GetInt("Train3") == 0){
					Btn_BuyTrain.SetActive(false);
					Btn_BuyTrain.SetActive(true);
					TrainPriceTxt.text = "$" + TrainPrice[2] +".00"; //==========TrainPrice3 = 2============
				}
				
				else{
					Btn_BuyTrain.SetActive(false);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Opens the engine panel on its first image for the current train and sets
	/// UpgradingOptionSelected to 1. The price text and buy button are left as they were until the
	/// next press.
	/// </summary>
	public void Btn_Engine_Pressed(){
		ButtonClickAS.Play();
		RPanel1.SetActive(true);
		MMTrainSelectionPanelsAnimator.SetBool("MMTrainSelectionRightToLeftBool", true);
		MMTrainSelectionPanelsAnimator.SetBool("MMTrainSelectionLeftToRightBool", false);
		
		switch(TrainSelected){
			case 1:{
				T1RPanel1Img[0].SetActive(true);
				break;
			}
			
			case 2:{
				T2RPanel1Img[0].SetActive(true);
				break;
			}
			
			case 3:{
				T3RPanel1Img[0].SetActive(true);
				break;
			}
		}
		
		// Makes the next, previous and buy modification handlers take their engine branches.
		UpgradingOptionSelected = 1;
	}
	
	/// <summary>
	/// Closes the engine panel. The buy button hides at once, while the panel and the current
	/// train's images switch off 1 second later in MMTrainSelectionPanelsDisableCO.
	/// </summary>
	public void Btn_Engine_Back_Pressed(){
		ButtonClickAS.Play();
		
		Btn_BuyModification.SetActive(false);
		
		StartCoroutine(MMTrainSelectionPanelsDisableCO(1));
		
		// Returning to 0 turns the modification handlers into no-ops until a panel is opened
		// again.
		UpgradingOptionSelected = 0;
		
		RPanel1ImgCount = 1;
		
		MMTrainSelectionPanelsAnimator.SetBool("MMTrainSelectionRightToLeftBool", false);
		MMTrainSelectionPanelsAnimator.SetBool("MMTrainSelectionLeftToRightBool", true);
	}
	
	/// <summary>
	/// Same as Btn_Engine_Pressed for the accuracy panel, with option 2.
	/// </summary>
	public void Btn_Accuracy_Pressed(){
		ButtonClickAS.Play();
		RPanel2.SetActive(true);
		MMTrainSelectionPanelsAnimator.SetBool("MMTrainSelectionRightToLeftBool", true);
		MMTrainSelectionPanelsAnimator.SetBool("MMTrainSelectionLeftToRightBool", false);
		
		switch(TrainSelected){
			case 1:{
				T1RPanel2Img[0].SetActive(true);
				break;
			}
			
			case 2:{
				T2RPanel2Img[0].SetActive(true);
				break;
			}
			
			case 3:{
				T3RPanel2Img[0].SetActive(true);
				break;
			}
		}
		
		UpgradingOptionSelected = 2;
	}
	
	/// <summary>
	/// Same as Btn_Engine_Back_Pressed for the accuracy panel.
	/// </summary>
	public void Btn_Accuracy_Back_Pressed(){
		ButtonClickAS.Play();
		
		Btn_BuyModification.SetActive(false);
		
		StartCoroutine(MMTrainSelectionPanelsDisableCO(2));
		
		UpgradingOptionSelected = 0;
		
		RPanel2ImgCount = 1;
		
		MMTrainSelectionPanelsAnimator.SetBool("MMTrainSelectionRightToLeftBool", false);
		MMTrainSelectionPanelsAnimator.SetBool("MMTrainSelectionLeftToRightBool", true);
	}
	
	/// <summary>
	/// Opens the look panel. Unlike engine and accuracy, it sets the price text at once from
	/// [RPanel3ImgCount-1]. Count is 1 after any back or reset, so this normally shows 250.
	/// </summary>
	public void Btn_Look_Pressed(){
		ButtonClickAS.Play();
		MMTrainSelectionPanelsAnimator.SetBool("MMTrainSelectionRightToLeftBool", true);
		MMTrainSelectionPanelsAnimator.SetBool("MMTrainSelectionLeftToRightBool", false);
		
		switch(TrainSelected){
			
			case 1:{
				ModificationPriceTxt.text = "Upgrade $" + T1RPanel3ImgPrice[RPanel3ImgCount - 1] + ".00";
				
				// Both branches hide the buy button, so the look panel always opens with it
				// hidden.
				if(PlayerPrefs.GetInt("Train1Look") > 0){
					Btn_BuyModification.SetActive(false);
				}
				
				else if(PlayerPrefs.GetInt("Train1Look") < 1){
					Btn_BuyModification.SetActive(false);
				}
				break;
			}
			
			case 2:{
				ModificationPriceTxt.text = "Upgrade $" + T2RPanel3ImgPrice[RPanel3ImgCount - 1] + ".00";
				
				if(PlayerPrefs.GetInt("Train2Look") > 0){
					Btn_BuyModification.SetActive(false);
				}
				
				else if(PlayerPrefs.GetInt("Train2Look") < 1){
					Btn_BuyModification.SetActive(false);
				}
				break;
			}
			
			case 3:{
				ModificationPriceTxt.text = "Upgrade $" + T3RPanel3ImgPrice[RPanel3ImgCount - 1] + ".00";
				
				if(PlayerPrefs.GetInt("Train3Look") > 0){
					Btn_BuyModification.SetActive(false);
				}
				
				else if(PlayerPrefs.GetInt("Train3Look") < 1){
					Btn_BuyModification.SetActive(false);
				}
				break;
			}
		}
		
		// The panel is activated after its price text is set, so it appears with the current
		// value.
		RPanel3.SetActive(true);
		
		switch(TrainSelected){
			case 1:{
				T1RPanel3Img[0].SetActive(true);
				break;
			}
			
			case 2:{
				T2RPanel3Img[0].SetActive(true);
				break;
			}
			
			case 3:{
				T3RPanel3Img[0].SetActive(true);
				break;
			}
		}
		// Makes the modification handlers take their look branches.
		UpgradingOptionSelected = 3;
	}
	
	/// <summary>
	/// Same as the other back handlers for the look panel. The color cover is not touched here.
	/// </summary>
	public void Btn_Look_Back_Pressed(){
		
		ButtonClickAS.Play();
		
		Btn_BuyModification.SetActive(false);
		
		StartCoroutine(MMTrainSelectionPanelsDisableCO(3));
		UpgradingOptionSelected = 0;
		
		RPanel3ImgCount = 1;
		
		MMTrainSelectionPanelsAnimator.SetBool("MMTrainSelectionRightToLeftBool", false);
		MMTrainSelectionPanelsAnimator.SetBool("MMTrainSelectionLeftToRightBool", true);
	}
	
	/// <summary>
	/// Waits 1 second, then switches off the given panel and all three of its images. TrainSelected
	/// is read after the wait, so a train switch inside that second changes which train's images
	/// are hidden.
	/// </summary>
	IEnumerator MMTrainSelectionPanelsDisableCO(int RPanelNum){
		
		yield return new WaitForSeconds(1f);
		if(RPanelNum == 1){
			RPanel1.SetActive(false);
			switch(TrainSelected){
				case 1:{
					for(int i=0; i<3; i++){
						T1RPanel1Img[i].SetActive(false);
					}
					break;
				}
				
				case 2:{
					for(int i=0; i<3; i++){
						T2RPanel1Img[i].SetActive(false);
					}
					break;
				}
				
				case 3:{
					for(int i=0; i<3; i++){
						T3RPanel1Img[i].SetActive(false);
					}
					break;
				}
			}
		}
		
		else if(RPanelNum == 2){
			RPanel2.SetActive(false);
			switch(TrainSelected){
				case 1:{
					for(int i=0; i<3; i++){
						T1RPanel2Img[i].SetActive(false);
					}
					break;
				}
				
				case 2:{
					for(int i=0; i<3; i++){
						T2RPanel2Img[i].SetActive(false);
					}
					break;
				}
				
				case 3:{
					for(int i=0; i<3; i++){
						T3RPanel2Img[i].SetActive(false);
					}
					break;
				}
			}
		}
		
		else if(RPanelNum == 3){
			RPanel3.SetActive(false);
			switch(TrainSelected){
				case 1:{
					for(int i=0; i<3; i++){
						T1RPanel3Img[i].SetActive(false);
					}
					break;
				}
				
				case 2:{
					for(int i=0; i<3; i++){
						T2RPanel3Img[i].SetActive(false);
					}
					break;
				}
				
				case 3:{
					for(int i=0; i<3; i++){
						T3RPanel3Img[i].SetActive(false);
					}
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Advances the open upgrade panel one image. For the current train and option, it enables the
	/// next image, shows its price, decides whether to offer the buy button, then increments the
	/// count.
	/// </summary>
	public void Btn_NextModification_Pressed(){
		
		ButtonClickAS.Play();
		
		switch(TrainSelected){
			
			case 1:{
				switch(UpgradingOptionSelected){
					case 1:{ //=====For ENGINE Selection
						// Counts 1 and 2 have branches; at 3 nothing happens, which keeps the
						// count at most 3.
						switch(RPanel1ImgCount){
							case 1:{
								// Leaving image 0 makes both selection buttons interactable.
								Btns_EngineSelection[0].GetComponent<Button>().interactable = true;
								Btns_EngineSelection[1].GetComponent<Button>().interactable = true;
								
								// The stored engine level is the number of owned images. Level 1
								// (the default) means only image 0 is owned, so moving to image 1
								// offers the buy button; level 2 or more hides it.
								if(PlayerPrefs.GetInt("Train1Engine") > 1){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train1Engine") < 2){
									Btn_BuyModification.SetActive(true);
								}
								
								// Images are activated on top of the earlier ones, which stay
								// active. The previous handler deactivates them one at a time.
								T1RPanel1Img[1].SetActive(true);
								
								// The index is the count before incrementing, so it points at the
								// image just shown. With count 1 this is T1RPanel1ImgPrice[1] =
								// 200, shown as "Upgrade $200.00".
								ModificationPriceTxt.text = "Upgrade $"+T1RPanel1ImgPrice[RPanel1ImgCount]+".00";
								
								// After this, count 2 is what the buy handler uses to charge [1]
								// and to require level 1.
								RPanel1ImgCount++;
								break;
							}
							
							case 2:{
								Btns_EngineSelection[0].GetComponent<Button>().interactable = true;
								// The last image disables element 1, so the next button cannot
								// take the count past 3.
								Btns_EngineSelection[1].GetComponent<Button>().interactable = false;
								
								// Level 3 means all three engine images are owned. Level 1 or 2
								// shows the button, but the buy handler only accepts level exactly
								// 2 at this image.
								if(PlayerPrefs.GetInt("Train1Engine") > 2){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train1Engine") < 3){
									Btn_BuyModification.SetActive(true);
								}

								T1RPanel1Img[2].SetActive(true);
								// Count 2 here gives price index 2, which is 500.
								ModificationPriceTxt.text = "Upgrade $"+T1RPanel1ImgPrice[RPanel1ImgCount]+".00";
								RPanel1ImgCount++;
								break;
							}
						}
						
						break;
					}
					
					case 2:{ //=====For ACCURACY Selection
						// Same two-step pattern for accuracy. Prices are 100 and 400 at indices 1
						// and 2.
						switch(RPanel2ImgCount){
							case 1:{
								Btns_AccuracySelection[0].GetComponent<Button>().interactable = true;
								Btns_AccuracySelection[1].GetComponent<Button>().interactable = true;
								
								// Rule as for the engine: the buy button is offered while the
								// stored accuracy level is below the new count.
								if(PlayerPrefs.GetInt("Train1Accuracy") > 1){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train1Accuracy") < 2){
									Btn_BuyModification.SetActive(true);
								}
								
								T1RPanel2Img[1].SetActive(true);
								// With count 1 this shows T1RPanel2ImgPrice[1] = 100.
								ModificationPriceTxt.text = "Upgrade $"+T1RPanel2ImgPrice[RPanel2ImgCount]+".00";
								RPanel2ImgCount++;
								break;
							}
							
							case 2:{
								Btns_AccuracySelection[0].GetComponent<Button>().interactable = true;
								Btns_AccuracySelection[1].GetComponent<Button>().interactable = false;
								
								if(PlayerPrefs.GetInt("Train1Accuracy") > 2){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train1Accuracy") < 3){
									Btn_BuyModification.SetActive(true);
								}
								
								T1RPanel2Img[2].SetActive(true);
								ModificationPriceTxt.text = "Upgrade $"+T1RPanel2ImgPrice[RPanel2ImgCount]+".00";
								RPanel2ImgCount++;
								break;
							}
						}
						
						break;
					}
					
					case 3:{ //=====For LOOK Selection
						// Same pattern for the look panel. Look prices are 500 at index 1 and 1500
						// at index 2.
						switch(RPanel3ImgCount){
							case 1:{
								Btns_LookSelection[0].GetComponent<Button>().interactable = true;
								Btns_LookSelection[1].GetComponent<Button>().interactable = true;
								
								// Look defaults to 1, so moving to image 1 offers the buy button
								// until the look level reaches 2.
								if(PlayerPrefs.GetInt("Train1Look") > 1){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train1Look") < 2){
									Btn_BuyModification.SetActive(true);
								}
								
								T1RPanel3Img[1].SetActive(true);
								ModificationPriceTxt.text = "Upgrade $"+T1RPanel3ImgPrice[RPanel3ImgCount]+".00";
								RPanel3ImgCount++;
								break;
							}
							
							case 2:{
								Btns_LookSelection[0].GetComponent<Button>().interactable = true;
								Btns_LookSelection[1].GetComponent<Button>().interactable = false;
								
								// At the last look image, the color cover goes on while look level
								// 3 is not owned. It blocks the color picker until
								// Btn_ModificationBuy_Pressed removes it.
								if(PlayerPrefs.GetInt("Train1Look") > 2){
									Btn_BuyModification.SetActive(false);
									RPanelColorCover.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train1Look") < 3){
									Btn_BuyModification.SetActive(true);
									RPanelColorCover.SetActive(true);
								}
								
								T1RPanel3Img[2].SetActive(true);
								// With count 2 this shows T1RPanel3ImgPrice[2] = 1500.
								ModificationPriceTxt.text = "Upgrade $"+T1RPanel3ImgPrice[RPanel3ImgCount]+".00";
								RPanel3ImgCount++;
								break;
							}
						}
						
						break;
					}
				}
				
				break;
			}
			
			// Train 2 repeats the train 1 logic with the Train2 keys and T2 arrays.
			case 2:{
				switch(UpgradingOptionSelected){
					case 1:{ //=====For Engine Selection
						switch(RPanel1ImgCount){
							case 1:{
								Btns_EngineSelection[0].GetComponent<Button>().interactable = true;
								Btns_EngineSelection[1].GetComponent<Button>().interactable = true;
								
								// Same ownership rule, read from Train2Engine.
								if(PlayerPrefs.GetInt("Train2Engine") > 1){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train2Engine") < 2){
									Btn_BuyModification.SetActive(true);
								}
								
								T2RPanel1Img[1].SetActive(true);
								
								ModificationPriceTxt.text = "Upgrade $"+T2RPanel1ImgPrice[RPanel1ImgCount]+".00";
								
								RPanel1ImgCount++;
								break;
							}
							
							case 2:{
								Btns_EngineSelection[0].GetComponent<Button>().interactable = true;
								Btns_EngineSelection[1].GetComponent<Button>().interactable = false;
								
								if(PlayerPrefs.GetInt("Train2Engine") > 2){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train2Engine") < 3){
									Btn_BuyModification.SetActive(true);
								}
                                
                                // Third engine image for train 2. Images 0 and 1 stay active under
                                // it.
                                T2RPanel1Img[2].SetActive(true);
								ModificationPriceTxt.text = "Upgrade $"+T2RPanel1ImgPrice[RPanel1ImgCount]+".00";
								RPanel1ImgCount++;
								break;
							}
						}
						
						break;
					}
						
					case 2:{ //=====For Accuracy Selection
						switch(RPanel2ImgCount){
							case 1:{
								Btns_AccuracySelection[0].GetComponent<Button>().interactable = true;
								Btns_AccuracySelection[1].GetComponent<Button>().interactable = true;
								
								// Rule as for train 1, read from Train2Accuracy.
								if(PlayerPrefs.GetInt("Train2Accuracy") > 1){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train2Accuracy") < 2){
									Btn_BuyModification.SetActive(true);
								}
								
								T2RPanel2Img[1].SetActive(true);
								
								ModificationPriceTxt.text = "Upgrade $"+T2RPanel2ImgPrice[RPanel2ImgCount]+".00";
								
								RPanel2ImgCount++;
								break;
							}
							
							case 2:{
								Btns_AccuracySelection[0].GetComponent<Button>().interactable = true;
								Btns_AccuracySelection[1].GetComponent<Button>().interactable = false;
								
								if(PlayerPrefs.GetInt("Train2Accuracy") > 2){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train2Accuracy") < 3){
									Btn_BuyModification.SetActive(true);
								}
								
								T2RPanel2Img[2].SetActive(true);
								
								ModificationPriceTxt.text = "Upgrade $"+T2RPanel2ImgPrice[RPanel2ImgCount]+".00";
								
								RPanel2ImgCount++;
								break;
							}
						}
						
						break;
					}
					
					case 3:{ //=====For Look Selection
						switch(RPanel3ImgCount){
							case 1:{
								Btns_LookSelection[0].GetComponent<Button>().interactable = true;
								Btns_LookSelection[1].GetComponent<Button>().interactable = true;
								
								// Rule as for train 1, read from Train2Look.
								if(PlayerPrefs.GetInt("Train2Look") > 1){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train2Look") < 2){
									Btn_BuyModification.SetActive(true);
								}
								
								T2RPanel3Img[1].SetActive(true);
								
								ModificationPriceTxt.text = "Upgrade $"+T2RPanel3ImgPrice[RPanel3ImgCount]+".00";
								
								RPanel3ImgCount++;
								break;
							}
							
							case 2:{
								Btns_LookSelection[0].GetComponent<Button>().interactable = true;
								Btns_LookSelection[1].GetComponent<Button>().interactable = false;
								
								// The color cover for train 2 depends on Train2Look reaching 3,
								// the same as for train 1.
								if(PlayerPrefs.GetInt("Train2Look") > 2){
								Btn_BuyModification.SetActive(false);
								RPanelColorCover.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train2Look") < 3){
									Btn_BuyModification.SetActive(true);
									RPanelColorCover.SetActive(true);
								}
								
								T2RPanel3Img[2].SetActive(true);
								
								ModificationPriceTxt.text = "Upgrade $"+T2RPanel3ImgPrice[RPanel3ImgCount]+".00";
								
								RPanel3ImgCount++;
								break;
							}
						}
						
						break;
					}
				}
				
				break;
			}
			
			// Train 3 repeats the same logic with the Train3 keys and T3 arrays.
			case 3:{
				switch(UpgradingOptionSelected){
					case 1:{ //=====For Engine Selection
						switch(RPanel1ImgCount){
							case 1:{
								Btns_EngineSelection[0].GetComponent<Button>().interactable = true;
								Btns_EngineSelection[1].GetComponent<Button>().interactable = true;
								
								// Same ownership rule, read from Train3Engine.
								if(PlayerPrefs.GetInt("Train3Engine") > 1){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train3Engine") < 2){
									Btn_BuyModification.SetActive(true);
								}
								
								T3RPanel1Img[1].SetActive(true);
								
								ModificationPriceTxt.text = "Upgrade $"+T3RPanel1ImgPrice[RPanel1ImgCount]+".00";
								
								RPanel1ImgCount++;
								break;
							}
							
							case 2:{
								Btns_EngineSelection[0].GetComponent<Button>().interactable = true;
								Btns_EngineSelection[1].GetComponent<Button>().interactable = false;
								
                                if(PlayerPrefs.GetInt("Train3Engine") > 2){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train3Engine") < 3){
									Btn_BuyModification.SetActive(true);
								}

								T3RPanel1Img[2].SetActive(true);
								ModificationPriceTxt.text = "Upgrade $"+T3RPanel1ImgPrice[RPanel1ImgCount]+".00";
								RPanel1ImgCount++;
								break;
							}
						}
						
						break;
					}
					
					case 2:{ //=====For Accuracy Selection
						switch(RPanel2ImgCount){
							case 1:{
								Btns_AccuracySelection[0].GetComponent<Button>().interactable = true;
								Btns_AccuracySelection[1].GetComponent<Button>().interactable = true;
								
								// Rule as for train 1, read from Train3Accuracy.
								if(PlayerPrefs.GetInt("Train3Accuracy") > 1){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train3Accuracy") < 2){
									Btn_BuyModification.SetActive(true);
								}
								
								T3RPanel2Img[1].SetActive(true);
								
								ModificationPriceTxt.text = "Upgrade $"+T3RPanel2ImgPrice[RPanel2ImgCount]+".00";
								
								RPanel2ImgCount++;
								break;
							}
							
							case 2:{
								Btns_AccuracySelection[0].GetComponent<Button>().interactable = true;
								Btns_AccuracySelection[1].GetComponent<Button>().interactable = false;
								
								if(PlayerPrefs.GetInt("Train3Accuracy") > 2){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train3Accuracy") < 3){
									Btn_BuyModification.SetActive(true);
								}
								
								T3RPanel2Img[2].SetActive(true);
								
								ModificationPriceTxt.text = "Upgrade $"+T3RPanel2ImgPrice[RPanel2ImgCount]+".00";
								
								RPanel2ImgCount++;
								break;
							}
						}
						
						break;
					}
					
					case 3:{ //=====For Look Selection
						switch(RPanel3ImgCount){
							case 1:{
								Btns_LookSelection[0].GetComponent<Button>().interactable = true;
								Btns_LookSelection[1].GetComponent<Button>().interactable = true;
								
								// Rule as for train 1, read from Train3Look.
								if(PlayerPrefs.GetInt("Train3Look") > 1){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train3Look") < 2){
									Btn_BuyModification.SetActive(true);
								}
								
								T3RPanel3Img[1].SetActive(true);
								
								ModificationPriceTxt.text = "Upgrade $"+T3RPanel3ImgPrice[RPanel3ImgCount]+".00";
								
								RPanel3ImgCount++;
								break;
							}
							
							case 2:{
								Btns_LookSelection[0].GetComponent<Button>().interactable = true;
								Btns_LookSelection[1].GetComponent<Button>().interactable = false;
								
								// Train 3's color cover depends on Train3Look reaching 3.
								if(PlayerPrefs.GetInt("Train3Look") > 2){
									Btn_BuyModification.SetActive(false);
									RPanelColorCover.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train3Look") < 3){
									Btn_BuyModification.SetActive(true);
									RPanelColorCover.SetActive(true);
								}
								
								T3RPanel3Img[2].SetActive(true);
								
								ModificationPriceTxt.text = "Upgrade $"+T3RPanel3ImgPrice[RPanel3ImgCount]+".00";
								
								RPanel3ImgCount++;
								break;
							}
						}
						
						break;
					}
				}
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Steps the open upgrade panel back one image, mirroring Btn_NextModification_Pressed. The
	/// price index is two below the count before decrementing.
	/// </summary>
	public void Btn_PreviousModification_Pressed(){
		ButtonClickAS.Play();
		
		// The color cover is cleared on every previous press, for any option, because only the
		// last look image can need it.
		RPanelColorCover.SetActive(false);
		
		switch(TrainSelected){
			
			case 1:{
				switch(UpgradingOptionSelected){
					
					case 1:{//=====For ENGINE Selection
						
						// Counts 2 and 3 have branches; at 1 nothing happens, which keeps the
						// count at least 1.
						switch(RPanel1ImgCount){
							// Going back to image 0: the buy button is hidden with no ownership
							// check, because image 0 of engine and accuracy is already owned at
							// the default level 1.
							case 2:{
								Btns_EngineSelection[0].GetComponent<Button>().interactable = false;
								Btns_EngineSelection[1].GetComponent<Button>().interactable = true;
								Btn_BuyModification.SetActive(false);
								T1RPanel1Img[1].SetActive(false);
								T1RPanel1Img[0].SetActive(true);
								RPanel1ImgCount--;
								break;
							}
							
							// Going from image 2 to image 1: the selection buttons are both
							// enabled again, and the buy button is re-decided for image 1 with the
							// same level-below-2 rule as the next handler.
							case 3:{
								Btns_EngineSelection[0].GetComponent<Button>().interactable = true;
								Btns_EngineSelection[1].GetComponent<Button>().interactable = true;
								
								if(PlayerPrefs.GetInt("Train1Engine") > 1){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train1Engine") < 2){
									Btn_BuyModification.SetActive(true);
								}
								
								// With count 3, index count-2 = 1 gives T1RPanel1ImgPrice[1] =
								// 200, the price of the image now on top.
								ModificationPriceTxt.text = "Upgrade $"+T1RPanel1ImgPrice[RPanel1ImgCount-2]+".00";
								// The top image is deactivated to reveal image 1 beneath it, then
								// the count drops to 2.
								T1RPanel1Img[2].SetActive(false);
								T1RPanel1Img[1].SetActive(true);
								RPanel1ImgCount--;
								break;
							}
						}
						
						break;
					}
					
					case 2:{//=====For ACCURACY Selection
						switch(RPanel2ImgCount){
							case 2:{
								Btns_AccuracySelection[0].GetComponent<Button>().interactable = false;
								Btns_AccuracySelection[1].GetComponent<Button>().interactable = true;
								Btn_BuyModification.SetActive(false);
								T1RPanel2Img[1].SetActive(false);
								T1RPanel2Img[0].SetActive(true);
								RPanel2ImgCount--;
								break;
							}
							
							case 3:{
								Btns_AccuracySelection[0].GetComponent<Button>().interactable = true;
								Btns_AccuracySelection[1].GetComponent<Button>().interactable = true;
								
								if(PlayerPrefs.GetInt("Train1Accuracy") > 1){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train1Accuracy") < 2){
									Btn_BuyModification.SetActive(true);
								}
								
								// Index count-2 = 1 gives accuracy price 100.
								ModificationPriceTxt.text = "Upgrade $"+T1RPanel2ImgPrice[RPanel2ImgCount-2]+".00";
								T1RPanel2Img[2].SetActive(false);
								T1RPanel2Img[1].SetActive(true);
								RPanel2ImgCount--;
								break;
							}
						}
						
						break;
					}
					
					case 3:{//=====For LOOK Selection
						switch(RPanel3ImgCount){
							// Back to look image 0: both branches hide the buy button, and the
							// price text shows T1RPanel3ImgPrice[0] = 250.
							case 2:{
								Btns_LookSelection[0].GetComponent<Button>().interactable = false;
								Btns_LookSelection[1].GetComponent<Button>().interactable = true;
								
								if(PlayerPrefs.GetInt("Train1Look") > 0){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train1Look") < 1){
									Btn_BuyModification.SetActive(false);
								}
								
								ModificationPriceTxt.text = "Upgrade $"+T1RPanel3ImgPrice[RPanel3ImgCount-2]+".00";
								T1RPanel3Img[1].SetActive(false);
								T1RPanel3Img[0].SetActive(true);
								RPanel3ImgCount--;
								break;
							}
							
							case 3:{
								Btns_LookSelection[0].GetComponent<Button>().interactable = true;
								Btns_LookSelection[1].GetComponent<Button>().interactable = true;
								
								if(PlayerPrefs.GetInt("Train1Look") > 1){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train1Look") < 2){
									Btn_BuyModification.SetActive(true);
								}
								
								// Index count-2 = 1 gives look price 500.
								ModificationPriceTxt.text = "Upgrade $"+T1RPanel3ImgPrice[RPanel3ImgCount-2]+".00";
								T1RPanel3Img[2].SetActive(false);
								T1RPanel3Img[1].SetActive(true);
								RPanel3ImgCount--;
								break;
							}
						}
						
						break;
					}
				}
				
				break;
			}
			
			// Train 2 repeats the train 1 logic with the Train2 keys and T2 arrays.
			case 2:{
				switch(UpgradingOptionSelected){
					
					case 1:{//=====For ENGINE Selection
						
						switch(RPanel1ImgCount){
							case 2:{
								Btns_EngineSelection[0].GetComponent<Button>().interactable = false;
								Btns_EngineSelection[1].GetComponent<Button>().interactable = true;
								Btn_BuyModification.SetActive(false);
								T2RPanel1Img[1].SetActive(false);
								T2RPanel1Img[0].SetActive(true);
								RPanel1ImgCount--;
								break;
							}
							
							case 3:{
								Btns_EngineSelection[0].GetComponent<Button>().interactable = true;
								Btns_EngineSelection[1].GetComponent<Button>().interactable = true;
								
								// Same rule for image 1, read from Train2Engine.
								if(PlayerPrefs.GetInt("Train2Engine") > 1){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train2Engine") < 2){
									Btn_BuyModification.SetActive(true);
								}
								
								ModificationPriceTxt.text = "Upgrade $"+T2RPanel1ImgPrice[RPanel1ImgCount-2]+".00";
								T2RPanel1Img[2].SetActive(false);
								T2RPanel1Img[1].SetActive(true);
								RPanel1ImgCount--;
								break;
							}
						}
						
						break;
					}
					
					case 2:{//=====For ACCURACY Selection
						switch(RPanel2ImgCount){
							case 2:{
								Btns_AccuracySelection[0].GetComponent<Button>().interactable = false;
								Btns_AccuracySelection[1].GetComponent<Button>().interactable = true;
								Btn_BuyModification.SetActive(false);
								T2RPanel2Img[1].SetActive(false);
								T2RPanel2Img[0].SetActive(true);
								RPanel2ImgCount--;
								break;
							}
							
							case 3:{
								Btns_AccuracySelection[0].GetComponent<Button>().interactable = true;
								Btns_AccuracySelection[1].GetComponent<Button>().interactable = true;
								
								// Same rule, read from Train2Accuracy.
								if(PlayerPrefs.GetInt("Train2Accuracy") > 1){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train2Accuracy") < 2){
									Btn_BuyModification.SetActive(true);
								}
								
								ModificationPriceTxt.text = "Upgrade $"+T2RPanel2ImgPrice[RPanel2ImgCount-2]+".00";
								T2RPanel2Img[2].SetActive(false);
								T2RPanel2Img[1].SetActive(true);
								RPanel2ImgCount--;
								break;
							}
						}
						
						break;
					}
					
					case 3:{//=====For LOOK Selection
						switch(RPanel3ImgCount){
							case 2:{
								Btns_LookSelection[0].GetComponent<Button>().interactable = false;
								Btns_LookSelection[1].GetComponent<Button>().interactable = true;
								
								if(PlayerPrefs.GetInt("Train2Look") > 0){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train2Look") < 1){
									Btn_BuyModification.SetActive(false);
								}
								
								// Shows T2RPanel3ImgPrice[0] = 250 when returning to the first
								// look image.
								ModificationPriceTxt.text = "Upgrade $"+T2RPanel3ImgPrice[RPanel3ImgCount-2]+".00";
								T2RPanel3Img[1].SetActive(false);
								T2RPanel3Img[0].SetActive(true);
								RPanel3ImgCount--;
								break;
							}
							
							case 3:{
								Btns_LookSelection[0].GetComponent<Button>().interactable = true;
								Btns_LookSelection[1].GetComponent<Button>().interactable = true;
								
								if(PlayerPrefs.GetInt("Train2Look") > 1){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train2Look") < 2){
									Btn_BuyModification.SetActive(true);
								}
								
								ModificationPriceTxt.text = "Upgrade $"+T2RPanel3ImgPrice[RPanel3ImgCount-2]+".00";
								T2RPanel3Img[2].SetActive(false);
								T2RPanel3Img[1].SetActive(true);
								RPanel3ImgCount--;
								break;
							}
						}
						
						break;
					}
				}
				
				break;
			}
			
			// Train 3 repeats the same logic with the Train3 keys and T3 arrays.
			case 3:{
				switch(UpgradingOptionSelected){
					
					case 1:{//=====For ENGINE Selection
						
						switch(RPanel1ImgCount){
							case 2:{
								Btns_EngineSelection[0].GetComponent<Button>().interactable = false;
								Btns_EngineSelection[1].GetComponent<Button>().interactable = true;
								Btn_BuyModification.SetActive(false);
								T3RPanel1Img[1].SetActive(false);
								T3RPanel1Img[0].SetActive(true);
								RPanel1ImgCount--;
								break;
							}
							
							case 3:{
								Btns_EngineSelection[0].GetComponent<Button>().interactable = true;
								Btns_EngineSelection[1].GetComponent<Button>().interactable = true;
								
								// Same rule, read from Train3Engine.
								if(PlayerPrefs.GetInt("Train3Engine") > 1){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train3Engine") < 2){
									Btn_BuyModification.SetActive(true);
								}
								
								ModificationPriceTxt.text = "Upgrade $"+T3RPanel1ImgPrice[RPanel1ImgCount-2]+".00";
								T3RPanel1Img[2].SetActive(false);
								T3RPanel1Img[1].SetActive(true);
								RPanel1ImgCount--;
								break;
							}
						}
						
						break;
					}
					
					case 2:{//=====For ACCURACY Selection
						switch(RPanel2ImgCount){
							case 2:{
								Btns_AccuracySelection[0].GetComponent<Button>().interactable = false;
								Btns_AccuracySelection[1].GetComponent<Button>().interactable = true;
								Btn_BuyModification.SetActive(false);
								T3RPanel2Img[1].SetActive(false);
								T3RPanel2Img[0].SetActive(true);
								RPanel2ImgCount--;
								break;
							}
							
							case 3:{
								Btns_AccuracySelection[0].GetComponent<Button>().interactable = true;
								Btns_AccuracySelection[1].GetComponent<Button>().interactable = true;
								
								// Same rule, read from Train3Accuracy.
								if(PlayerPrefs.GetInt("Train3Accuracy") > 1){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train3Accuracy") < 2){
									Btn_BuyModification.SetActive(true);
								}
								
								ModificationPriceTxt.text = "Upgrade $"+T3RPanel2ImgPrice[RPanel2ImgCount-2]+".00";
								T3RPanel2Img[2].SetActive(false);
								T3RPanel2Img[1].SetActive(true);
								RPanel2ImgCount--;
								break;
							}
						}
						
						break;
					}
					
					case 3:{//=====For LOOK Selection
						switch(RPanel3ImgCount){
							case 2:{
								Btns_LookSelection[0].GetComponent<Button>().interactable = false;
								Btns_LookSelection[1].GetComponent<Button>().interactable = true;
								
								if(PlayerPrefs.GetInt("Train3Look") > 0){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train3Look") < 1){
									Btn_BuyModification.SetActive(false);
								}
								
								// Shows T3RPanel3ImgPrice[0] = 250 when returning to the first
								// look image.
								ModificationPriceTxt.text = "Upgrade $"+T3RPanel3ImgPrice[RPanel3ImgCount-2]+".00";
								T3RPanel3Img[1].SetActive(false);
								T3RPanel3Img[0].SetActive(true);
								RPanel3ImgCount--;
								break;
							}
							
							case 3:{
								Btns_LookSelection[0].GetComponent<Button>().interactable = true;
								Btns_LookSelection[1].GetComponent<Button>().interactable = true;
								
								if(PlayerPrefs.GetInt("Train3Look") > 1){
									Btn_BuyModification.SetActive(false);
								}
								
								else if(PlayerPrefs.GetInt("Train3Look") < 2){
									Btn_BuyModification.SetActive(true);
								}
								
								ModificationPriceTxt.text = "Upgrade $"+T3RPanel3ImgPrice[RPanel3ImgCount-2]+".00";
								T3RPanel3Img[2].SetActive(false);
								T3RPanel3Img[1].SetActive(true);
								RPanel3ImgCount--;
								break;
							}
						}
						
						break;
					}
				}
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Advances the location screen one image. The new image is shown at once, and the one left
	/// behind is hidden a second later by the coroutine.
	/// </summary>
	public void Btn_LocationNext_Pressed(){
		ButtonClickAS.Play();
		
		// The guard keeps the count at most 3. A press at 3 skips this block but still runs the
		// count-3 branch below.
		if(LocationImgCount < 3){
			LocationImgCount++;
		
			// The count is 1-based, so after stepping from 1 to 2 this activates LocationImg[1].
			LocationImg[LocationImgCount - 1].SetActive(true);
			LocationPlayBackBtnsCover.SetActive(false);
			LocationPlayBackBtnsCover.SetActive(true);
			// Each press starts its own hide coroutine, which reads the count only when its wait
			// ends.
			StartCoroutine(Btn_LocationNext_PressedCO());
		}
		
		if(LocationImgCount == 2){
			
			// Exactly one of the four location bools is set true, so only that transition's
			// condition holds.
			MMLocationsAnimation.SetBool("Location1to2", true);
			MMLocationsAnimation.SetBool("Location2to3", false);
			MMLocationsAnimation.SetBool("Location2to1", false);
			MMLocationsAnimation.SetBool("Location3to2", false);
			// At location 2 all three location buttons are interactable.
			Btns_LocationSelection[0].GetComponent<Button>().interactable = true;
			Btns_LocationSelection[1].GetComponent<Button>().interactable = true;
			Btns_LocationSelection[2].GetComponent<Button>().interactable = true;
		}
		
		else if(LocationImgCount == 3){
			MMLocationsAnimation.SetBool("Location1to2", false);
			MMLocationsAnimation.SetBool("Location2to3", true);
			MMLocationsAnimation.SetBool("Location2to1", false);
			MMLocationsAnimation.SetBool("Location3to2", false);
			Btns_LocationSelection[0].GetComponent<Button>().interactable = true;
			// At location 3 elements 1 and 2 are disabled and only element 0 stays usable.
			Btns_LocationSelection[1].GetComponent<Button>().interactable = false;
			Btns_LocationSelection[2].GetComponent<Button>().interactable = false;
		}
		
	}
	
	IEnumerator Btn_LocationNext_PressedCO(){
		yield return new WaitForSeconds(1f);
		// Hides the image before the current one. For a step from 1 to 2 it hides LocationImg[0].
		// If two presses land within a second, both coroutines read the final count and hide the
		// same image.
		LocationImg[LocationImgCount-2].SetActive(false);
	}
	
	/// <summary>
	/// Steps the location screen back one image, mirroring Btn_LocationNext_Pressed.
	/// </summary>
	public void Btn_LocationPrevious_Pressed(){
		ButtonClickAS.Play();
		// The guard keeps the count at least 1. A press at 1 still re-runs the count-1 branch.
		if(LocationImgCount > 1){
			LocationImgCount--;
			
			// After stepping from 3 to 2, this activates LocationImg[1].
			LocationImg[LocationImgCount - 1].SetActive(true);
			LocationPlayBackBtnsCover.SetActive(false);
			LocationPlayBackBtnsCover.SetActive(true);
			StartCoroutine(Btn_LocationPrevious_PressedCO());
		}
		
		if(LocationImgCount == 1){
			MMLocationsAnimation.SetBool("Location1to2", false);
			MMLocationsAnimation.SetBool("Location2to3", false);
			MMLocationsAnimation.SetBool("Location2to1", true);
			MMLocationsAnimation.SetBool("Location3to2", false);
			// At location 1, element 0 is disabled and elements 1 and 2 are enabled, the same
			// state Btn_LevelSelection_Back_Pressed sets.
			Btns_LocationSelection[0].GetComponent<Button>().interactable = false;
			Btns_LocationSelection[1].GetComponent<Button>().interactable = true;
			Btns_LocationSelection[2].GetComponent<Button>().interactable = true;
		}
		
		else if(LocationImgCount == 2){
			MMLocationsAnimation.SetBool("Location1to2", false);
			MMLocationsAnimation.SetBool("Location2to3", false);
			MMLocationsAnimation.SetBool("Location2to1", false);
			MMLocationsAnimation.SetBool("Location3to2", true);
			Btns_LocationSelection[0].GetComponent<Button>().interactable = true;
			Btns_LocationSelection[1].GetComponent<Button>().interactable = true;
			Btns_LocationSelection[2].GetComponent<Button>().interactable = true;
		}
		
	}
	
	IEnumerator Btn_LocationPrevious_PressedCO(){
		yield return new WaitForSeconds(1f);
		// Hides the image just left, which is one above the current count. For a step from 3 to 2
		// it hides LocationImg[2].
		LocationImg[LocationImgCount].SetActive(false);
	}
	
	/// <summary>
	/// Buys the train on screen. Only trains 2 and 3 have branches; train 1 is owned from the
	/// start.
	/// </summary>
	public void Btn_TrainBuy_Pressed(){
		ButtonClickAS.Play();
		switch(TrainSelected){
			
			case 2:{
				// The comparison is strictly greater. With 600 money, train 2 at 500 is bought and
				// 100 remains; with exactly 500 the purchase is refused.
				if(PlayerPrefs.GetFloat("MyMoney") > TrainPrice[1]){
					PlayerPrefs.SetInt("Train2",1);
					// The new balance is written before GUITextUpdate, which reads it back from
					// PlayerPrefs to refresh both money labels.
					PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - TrainPrice[1]);
					GUITextUpdate();
					Btn_BuyTrain.SetActive(false);
					// Removing the full cover opens the upgrade panels for the train just bought,
					// with no train switch needed.
					RPanelFULLCover.SetActive(false);
					TrainBuyAS.GetComponent<AudioSource>().Play();
					// Spoken feedback is queued through EasyTTSUtil with fixed speech parameters.
					EasyTTSUtil.SpeechAdd("Congratulations you have purchased a new train.", 1.0f,0.5F,0.7F);
				}
				
				else{
					// The refusal path changes no PlayerPrefs values. Only the miss sound and the
					// spoken message play.
					TrainBuyMissAS.GetComponent<AudioSource>().Play();
					EasyTTSUtil.SpeechAdd("You need more money to buy this train.", 1.0f,0.5F,0.7F);
				}
				break;
			}
			
			case 3:{
				// Train 3 uses TrainPrice[2] = 1500 with the same strictly-greater rule.
				if(PlayerPrefs.GetFloat("MyMoney") > TrainPrice[2]){
					PlayerPrefs.SetInt("Train3",1);
					PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - TrainPrice[2]);
					GUITextUpdate();
					Btn_BuyTrain.SetActive(false);
					RPanelFULLCover.SetActive(false);
					TrainBuyAS.GetComponent<AudioSource>().Play();
					EasyTTSUtil.SpeechAdd("Congratulations you have purchased a new train.", 1.0f,0.5F,0.7F);
				}
				
				else{
					TrainBuyMissAS.GetComponent<AudioSource>().Play();
					EasyTTSUtil.SpeechAdd("You need more money to buy this train.", 1.0f,0.5F,0.7F);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Buys the upgrade shown in the open panel. Both the money and the stored level are checked,
	/// so upgrades can only be bought in order, one level at a time.
	/// </summary>
	public void Btn_ModificationBuy_Pressed(){
		ButtonClickAS.Play();
		
		switch(TrainSelected){
			
			case 1:{
				switch(UpgradingOptionSelected){
					
					case 1:{ //=====For Engine Selection
						
						switch(RPanel1ImgCount){
							case 2:{
								// At engine image 1 (count 2) the price is 200, and the stored
								// level must be exactly 1. With 300 money and level 1, the level
								// becomes 2 and 100 remains.
								if(PlayerPrefs.GetFloat("MyMoney") > T1RPanel1ImgPrice[1] && PlayerPrefs.GetInt("Train1Engine") == 1){
									// The level goes up by one instead of being set to the image
									// number. This relies on the equality check above to keep it
									// in step with the image.
									PlayerPrefs.SetInt("Train1Engine", PlayerPrefs.GetInt("Train1Engine") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T1RPanel1ImgPrice[1]);
									GUITextUpdate();
									// The buy button hides after a successful purchase, because
									// that image is now owned.
									Btn_BuyModification.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									// The same miss message plays whether the money was short or
									// the stored level did not match.
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
							
							case 3:{
								// At engine image 2 the price is 500, and level 2 is required, so
								// image 1 must already be bought.
								if(PlayerPrefs.GetFloat("MyMoney") > T1RPanel1ImgPrice[2] && PlayerPrefs.GetInt("Train1Engine") == 2){
									PlayerPrefs.SetInt("Train1Engine", PlayerPrefs.GetInt("Train1Engine") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T1RPanel1ImgPrice[2]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
						}
						
						break;
					}
					
					case 2:{ //=====For Accuracy Selection
						
						switch(RPanel2ImgCount){
							case 2:{
								// Accuracy image 1 costs 100 and requires accuracy level 1.
								if(PlayerPrefs.GetFloat("MyMoney") > T1RPanel2ImgPrice[1] && PlayerPrefs.GetInt("Train1Accuracy") == 1){
									PlayerPrefs.SetInt("Train1Accuracy", PlayerPrefs.GetInt("Train1Accuracy") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T1RPanel2ImgPrice[1]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
							
							case 3:{
								// Accuracy image 2 costs 400 and requires accuracy level 2.
								if(PlayerPrefs.GetFloat("MyMoney") > T1RPanel2ImgPrice[2] && PlayerPrefs.GetInt("Train1Accuracy") == 2){
									PlayerPrefs.SetInt("Train1Accuracy", PlayerPrefs.GetInt("Train1Accuracy") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T1RPanel2ImgPrice[2]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
						}
						
						break;
					}
					
					case 3:{ //=====For Look Selection
						
						switch(RPanel3ImgCount){
							case 1:{//=====Because For Look, Here we have only 3 options (1,2 and 3) so the first option is 1 which equals Default Train Color.
								// At look image 0 the charge is 250, and the stored look level
								// must be 0. PlayerPrefsCheck creates Train1Look at 1.
								if(PlayerPrefs.GetFloat("MyMoney") > T1RPanel3ImgPrice[0] && PlayerPrefs.GetInt("Train1Look") == 0){
									PlayerPrefs.SetInt("Train1Look", PlayerPrefs.GetInt("Train1Look") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T1RPanel3ImgPrice[0]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
							
							case 2:{
								// Look image 1 costs 500 and requires look level 1.
								if(PlayerPrefs.GetFloat("MyMoney") > T1RPanel3ImgPrice[1] && PlayerPrefs.GetInt("Train1Look") == 1){
									PlayerPrefs.SetInt("Train1Look", PlayerPrefs.GetInt("Train1Look") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T1RPanel3ImgPrice[1]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
							
							case 3:{
								// Look image 2 costs 1500 and requires look level 2. Success also
								// lifts the color cover placed by the next-modification handler.
								if(PlayerPrefs.GetFloat("MyMoney") > T1RPanel3ImgPrice[2] && PlayerPrefs.GetInt("Train1Look") == 2){
									PlayerPrefs.SetInt("Train1Look", PlayerPrefs.GetInt("Train1Look") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T1RPanel3ImgPrice[2]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									RPanelColorCover.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
						}
						
						break;
					}
				}
				
				break;
			}
			
			
			// Train 2 repeats the train 1 purchase rules with the Train2 keys and T2 prices.
			case 2:{ //=====For Train2
				switch(UpgradingOptionSelected){
					
					case 1:{ //=====For Engine Selection
						
						switch(RPanel1ImgCount){
							case 2:{
								// Train 2 engine, step 1: costs 200 and requires Train2Engine
								// equal to 1.
								if(PlayerPrefs.GetFloat("MyMoney") > T2RPanel1ImgPrice[1] && PlayerPrefs.GetInt("Train2Engine") == 1){
									PlayerPrefs.SetInt("Train2Engine", PlayerPrefs.GetInt("Train2Engine") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T2RPanel1ImgPrice[1]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
							
							case 3:{
								if(PlayerPrefs.GetFloat("MyMoney") > T2RPanel1ImgPrice[2] && PlayerPrefs.GetInt("Train2Engine") == 2){
									PlayerPrefs.SetInt("Train2Engine", PlayerPrefs.GetInt("Train2Engine") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T2RPanel1ImgPrice[2]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
						}
						
						break;
					}
					
					case 2:{ //=====For Accuracy Selection
						
						switch(RPanel2ImgCount){
							case 2:{
								// Train 2 accuracy, step 1: costs 100 and requires Train2Accuracy
								// equal to 1.
								if(PlayerPrefs.GetFloat("MyMoney") > T2RPanel2ImgPrice[1] && PlayerPrefs.GetInt("Train2Accuracy") == 1){
									PlayerPrefs.SetInt("Train2Accuracy", PlayerPrefs.GetInt("Train2Accuracy") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T2RPanel2ImgPrice[1]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
							
							case 3:{
								if(PlayerPrefs.GetFloat("MyMoney") > T2RPanel2ImgPrice[2] && PlayerPrefs.GetInt("Train2Accuracy") == 2){
									PlayerPrefs.SetInt("Train2Accuracy", PlayerPrefs.GetInt("Train2Accuracy") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T2RPanel2ImgPrice[2]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
						}
						
						break;
					}
					
					case 3:{ //=====For Look Selection
						
						switch(RPanel3ImgCount){
							case 1:{ //=====Because For Look, Here we have only 3 options (1,2 and 3) so the first option is 1 which equals Default Train Color.
								// Train 2 look at image 0: costs 250 and requires Train2Look equal
								// to 0.
								if(PlayerPrefs.GetFloat("MyMoney") > T2RPanel3ImgPrice[0] && PlayerPrefs.GetInt("Train2Look") == 0){
									PlayerPrefs.SetInt("Train2Look", PlayerPrefs.GetInt("Train2Look") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T2RPanel3ImgPrice[0]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
							
							case 2:{
								if(PlayerPrefs.GetFloat("MyMoney") > T2RPanel3ImgPrice[1] && PlayerPrefs.GetInt("Train2Look") == 1){
									PlayerPrefs.SetInt("Train2Look", PlayerPrefs.GetInt("Train2Look") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T2RPanel3ImgPrice[1]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
							
							case 3:{
								// Train 2's last look step also removes the color cover.
								if(PlayerPrefs.GetFloat("MyMoney") > T2RPanel3ImgPrice[2] && PlayerPrefs.GetInt("Train2Look") == 2){
									PlayerPrefs.SetInt("Train2Look", PlayerPrefs.GetInt("Train2Look") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T2RPanel3ImgPrice[2]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									RPanelColorCover.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
						}
						
						break;
					}
				}
				
				break;
			}
			
			// Train 3 repeats the same purchase rules with the Train3 keys and T3 prices.
			case 3:{
				switch(UpgradingOptionSelected){
					
					case 1:{ //=====For Engine Selection
						
						switch(RPanel1ImgCount){
							case 2:{
								// Train 3 engine, step 1: costs 200 and requires Train3Engine
								// equal to 1.
								if(PlayerPrefs.GetFloat("MyMoney") > T3RPanel1ImgPrice[1] && PlayerPrefs.GetInt("Train3Engine") == 1){
									PlayerPrefs.SetInt("Train3Engine", PlayerPrefs.GetInt("Train3Engine") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T3RPanel1ImgPrice[1]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
							
							case 3:{
								if(PlayerPrefs.GetFloat("MyMoney") > T3RPanel1ImgPrice[2] && PlayerPrefs.GetInt("Train3Engine") == 2){
									PlayerPrefs.SetInt("Train3Engine", PlayerPrefs.GetInt("Train3Engine") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T3RPanel1ImgPrice[2]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
						}
						
						break;
					}
					
					case 2:{ //=====For Accuracy Selection
						
						switch(RPanel2ImgCount){
							case 2:{
								// Train 3 accuracy, step 1: costs 100 and requires Train3Accuracy
								// equal to 1.
								if(PlayerPrefs.GetFloat("MyMoney") > T3RPanel2ImgPrice[1] && PlayerPrefs.GetInt("Train3Accuracy") == 1){
									PlayerPrefs.SetInt("Train3Accuracy", PlayerPrefs.GetInt("Train3Accuracy") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T3RPanel2ImgPrice[1]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
							
							case 3:{
								if(PlayerPrefs.GetFloat("MyMoney") > T3RPanel2ImgPrice[2] && PlayerPrefs.GetInt("Train3Accuracy") == 2){
									PlayerPrefs.SetInt("Train3Accuracy", PlayerPrefs.GetInt("Train3Accuracy") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T3RPanel2ImgPrice[2]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
						}
						
						break;
					}
					
					case 3:{ //=====For Look Selection
						
						switch(RPanel3ImgCount){
							case 1:{ //=====Because For Look, Here we have only 3 options (1,2 and 3) so the first option is 1 which equals Default Train Color.
								// Train 3 look at image 0: costs 250 and requires Train3Look equal
								// to 0.
								if(PlayerPrefs.GetFloat("MyMoney") > T3RPanel3ImgPrice[0] && PlayerPrefs.GetInt("Train3Look") == 0){
									PlayerPrefs.SetInt("Train3Look", PlayerPrefs.GetInt("Train3Look") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T3RPanel3ImgPrice[0]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
							
							case 2:{
								if(PlayerPrefs.GetFloat("MyMoney") > T3RPanel3ImgPrice[1] && PlayerPrefs.GetInt("Train3Look") == 1){
									PlayerPrefs.SetInt("Train3Look", PlayerPrefs.GetInt("Train3Look") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T3RPanel3ImgPrice[1]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
							
							case 3:{
								// Train 3's last look step costs 1500 and removes the color cover.
								if(PlayerPrefs.GetFloat("MyMoney") > T3RPanel3ImgPrice[2] && PlayerPrefs.GetInt("Train3Look") == 2){
									PlayerPrefs.SetInt("Train3Look", PlayerPrefs.GetInt("Train3Look") + 1);
									PlayerPrefs.SetFloat("MyMoney", PlayerPrefs.GetFloat("MyMoney") - T3RPanel3ImgPrice[2]);
									GUITextUpdate();
									Btn_BuyModification.SetActive(false);
									RPanelColorCover.SetActive(false);
									TrainBuyAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("Congratulations you have purchased this feature.", 1.0f,0.5F,0.7F);
								}
								
								else{
									TrainBuyMissAS.GetComponent<AudioSource>().Play();
									EasyTTSUtil.SpeechAdd("You need more money to buy this feature.", 1.0f,0.5F,0.7F);
								}
								break;
							}
						}
						
						break;
					}
				}
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Cycles the color picker forward for the current train by stacking overlay panels. Count 1
	/// shows no overlay, count 2 one and count 3 two, and the next step from 3 clears both and
	/// wraps to 1.
	/// </summary>
	public void Btn_NextColor_Pressed(){
		ButtonClickAS.Play();
		
		switch(TrainSelected){
			
			case 1:{
				switch(T1RPanel3ImgColorCount){
					case 1:{
						// With count 1 this activates panel 0 and the count becomes 2. The next
						// press activates panel 1 and the count becomes 3.
						T1RPanel3ImgColorPanels[T1RPanel3ImgColorCount - 1].SetActive(true);
						T1RPanel3ImgColorCount++;
						break;
					}
					
					case 2:{
						T1RPanel3ImgColorPanels[T1RPanel3ImgColorCount - 1].SetActive(true);
						T1RPanel3ImgColorCount++;
						break;
					}
					
					// The wrap from 3 turns off panels 1 and 0 (count-2 and count-3) and returns
					// to color 1.
					case 3:{
						T1RPanel3ImgColorPanels[T1RPanel3ImgColorCount - 2].SetActive(false);
						T1RPanel3ImgColorPanels[T1RPanel3ImgColorCount - 3].SetActive(false);
						T1RPanel3ImgColorCount = 1;
						break;
					}
				}
				break;
			}
			
			case 2:{
				switch(T2RPanel3ImgColorCount){
					case 1:{
						// Train 2 keeps its own counter, so switching trains does not change the
						// color shown for the other trains.
						T2RPanel3ImgColorPanels[T2RPanel3ImgColorCount - 1].SetActive(true);
						T2RPanel3ImgColorCount++;
						break;
					}
					
					case 2:{
						T2RPanel3ImgColorPanels[T2RPanel3ImgColorCount - 1].SetActive(true);
						T2RPanel3ImgColorCount++;
						break;
					}
					
					case 3:{
						T2RPanel3ImgColorPanels[T2RPanel3ImgColorCount - 2].SetActive(false);
						T2RPanel3ImgColorPanels[T2RPanel3ImgColorCount - 3].SetActive(false);
						T2RPanel3ImgColorCount = 1;
						break;
					}
				}
				break;
			}
			
			case 3:{
				switch(T3RPanel3ImgColorCount){
					case 1:{
						// Same cycle for train 3 with its own counter.
						T3RPanel3ImgColorPanels[T3RPanel3ImgColorCount - 1].SetActive(true);
						T3RPanel3ImgColorCount++;
						break;
					}
					
					case 2:{
						T3RPanel3ImgColorPanels[T3RPanel3ImgColorCount - 1].SetActive(true);
						T3RPanel3ImgColorCount++;
						break;
					}
					
					case 3:{
						T3RPanel3ImgColorPanels[T3RPanel3ImgColorCount - 2].SetActive(false);
						T3RPanel3ImgColorPanels[T3RPanel3ImgColorCount - 3].SetActive(false);
						T3RPanel3ImgColorCount = 1;
						break;
					}
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Cycles the color picker backward, mirroring Btn_NextColor_Pressed.
	/// </summary>
	public void Btn_PreviousColor_Pressed(){
		ButtonClickAS.Play();
		
		switch(TrainSelected){
			
			case 1:{
				switch(T1RPanel3ImgColorCount){
					case 1:{
						// Wrapping back from 1 turns on both overlay panels (indices 1 and 0) and
						// jumps to color 3.
						T1RPanel3ImgColorPanels[T1RPanel3ImgColorCount].SetActive(true);
						T1RPanel3ImgColorPanels[T1RPanel3ImgColorCount - 1].SetActive(true);
						T1RPanel3ImgColorCount = 3;
						break;
					}
					
					case 2:{
						// From 2, panel 0 is turned off, back to no overlay. From 3, the next case
						// turns off panel 1, leaving panel 0 shown.
						T1RPanel3ImgColorPanels[T1RPanel3ImgColorCount - 2].SetActive(false);
						T1RPanel3ImgColorCount--;
						break;
					}
					
					case 3:{
						T1RPanel3ImgColorPanels[T1RPanel3ImgColorCount - 2].SetActive(false);
						T1RPanel3ImgColorCount--;
						break;
					}
				}
				break;
			}
			
			case 2:{
				switch(T2RPanel3ImgColorCount){
					case 1:{
						// Train 2 wraps from 1 to 3 the same way.
						T2RPanel3ImgColorPanels[T2RPanel3ImgColorCount].SetActive(true);
						T2RPanel3ImgColorPanels[T2RPanel3ImgColorCount - 1].SetActive(true);
						T2RPanel3ImgColorCount = 3;
						break;
					}
					
					case 2:{
						T2RPanel3ImgColorPanels[T2RPanel3ImgColorCount - 2].SetActive(false);
						T2RPanel3ImgColorCount--;
						break;
					}
					
					case 3:{
						T2RPanel3ImgColorPanels[T2RPanel3ImgColorCount - 2].SetActive(false);
						T2RPanel3ImgColorCount--;
						break;
					}
				}
				break;
			}
			
			case 3:{
				switch(T3RPanel3ImgColorCount){
					case 1:{
						// Train 3 wraps from 1 to 3 the same way.
						T3RPanel3ImgColorPanels[T3RPanel3ImgColorCount].SetActive(true);
						T3RPanel3ImgColorPanels[T3RPanel3ImgColorCount - 1].SetActive(true);
						T3RPanel3ImgColorCount = 3;
						break;
					}
					
					case 2:{
						T3RPanel3ImgColorPanels[T3RPanel3ImgColorCount - 2].SetActive(false);
						T3RPanel3ImgColorCount--;
						break;
					}
					
					case 3:{
						T3RPanel3ImgColorPanels[T3RPanel3ImgColorCount - 2].SetActive(false);
						T3RPanel3ImgColorCount--;
						break;
					}
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Applies the color position shown in the picker to the current train's model and stores it
	/// under TrainColor.
	/// </summary>
	public void Btn_SelectColor_Pressed(){
		ButtonClickAS.Play();
		
		// Only set from the material array length; no later step reads it.
		int matsNo = 0;
		
		switch(TrainSelected){
			
			case 1:{
				switch(T1RPanel3ImgColorCount){
					
					case 1:{
						// TrainColor is a single key shared by all trains, so choosing a color on
						// one train overwrites the value saved for the others.
						PlayerPrefs.SetInt("TrainColor", 1);
						PlayerPrefs.Save();
						// Renderer.materials returns an array. Changing one of its slots has no
						// effect on the model until the whole array is assigned back, as done
						// below.
						Material[] mats = TrainsOnWhichMatsAreToBeApplied[0].GetComponent<Renderer>().materials;
						matsNo = mats.Length;
						for(int MatsChangeCount = 0; MatsChangeCount < matsNo; MatsChangeCount++){
							mats[MatsChangeCount] = mats [MatsChangeCount];
						}
						// Train 1 changes only material slot 1, so its renderer must have at least
						// two materials.
						mats [1] = Train1Mats [0];
						// Assigning the array back is the step that changes the rendered material.
						TrainsOnWhichMatsAreToBeApplied[0].GetComponent<Renderer>().materials = mats;
						break;
					}
					case 2:{
						PlayerPrefs.SetInt("TrainColor", 2);
						PlayerPrefs.Save();
						Material[] mats = TrainsOnWhichMatsAreToBeApplied[0].GetComponent<Renderer>().materials;
						matsNo = mats.Length;
						for(int MatsChangeCount = 0; MatsChangeCount < matsNo; MatsChangeCount++){
							mats[MatsChangeCount] = mats [MatsChangeCount];
						}
						// Color 2 of train 1 uses Train1Mats[1].
						mats [1] = Train1Mats [1];
						TrainsOnWhichMatsAreToBeApplied[0].GetComponent<Renderer>().materials = mats;
						break;
					}
					case 3:{
						PlayerPrefs.SetInt("TrainColor", 3);
						PlayerPrefs.Save();
						Material[] mats = TrainsOnWhichMatsAreToBeApplied[0].GetComponent<Renderer>().materials;
						matsNo = mats.Length;
						for(int MatsChangeCount = 0; MatsChangeCount < matsNo; MatsChangeCount++){
							mats[MatsChangeCount] = mats [MatsChangeCount];
						}
						// Color 3 of train 1 uses Train1Mats[2].
						mats [1] = Train1Mats [2];
						TrainsOnWhichMatsAreToBeApplied[0].GetComponent<Renderer>().materials = mats;
						break;
					}
				}
				break;
			}
			
			case 2:{
				switch(T2RPanel3ImgColorCount){
					
					case 1:{
						PlayerPrefs.SetInt("TrainColor", 1);
						PlayerPrefs.Save();
						Material[] mats = TrainsOnWhichMatsAreToBeApplied[1].GetComponent<Renderer>().materials;
						matsNo = mats.Length;
						for(int MatsChangeCount = 0; MatsChangeCount < matsNo; MatsChangeCount++){
							mats[MatsChangeCount] = mats [MatsChangeCount];
						}
						// Train 2 changes slots 11 and 13 together, taking color c from
						// Train2Mats[c-1] and Train2Mats[c+2]. Color 1 uses entries 0 and 3, and
						// the renderer must have at least 14 materials.
						mats [11] = Train2Mats [0];
						mats [13] = Train2Mats [3];
						TrainsOnWhichMatsAreToBeApplied[1].GetComponent<Renderer>().materials = mats;
						break;
					}
					case 2:{
						PlayerPrefs.SetInt("TrainColor", 2);
						PlayerPrefs.Save();
						Material[] mats = TrainsOnWhichMatsAreToBeApplied[1].GetComponent<Renderer>().materials;
						matsNo = mats.Length;
						for(int MatsChangeCount = 0; MatsChangeCount < matsNo; MatsChangeCount++){
							mats[MatsChangeCount] = mats [MatsChangeCount];
						}
						// Color 2 of train 2 uses Train2Mats[1] and Train2Mats[4].
						mats [11] = Train2Mats [1];
						mats [13] = Train2Mats [4];
						TrainsOnWhichMatsAreToBeApplied[1].GetComponent<Renderer>().materials = mats;
						break;
					}
					case 3:{
						PlayerPrefs.SetInt("TrainColor", 3);
						PlayerPrefs.Save();
						Material[] mats = TrainsOnWhichMatsAreToBeApplied[1].GetComponent<Renderer>().materials;
						matsNo = mats.Length;
						for(int MatsChangeCount = 0; MatsChangeCount < matsNo; MatsChangeCount++){
							mats[MatsChangeCount] = mats [MatsChangeCount];
						}
						// Color 3 of train 2 uses Train2Mats[2] and Train2Mats[5].
						mats [11] = Train2Mats [2];
						mats [13] = Train2Mats [5];
						TrainsOnWhichMatsAreToBeApplied[1].GetComponent<Renderer>().materials = mats;
						break;
					}
				}
				break;
			}
			
			case 3:{
				switch(T3RPanel3ImgColorCount){
					
					case 1:{
						PlayerPrefs.SetInt("TrainColor", 1);
						PlayerPrefs.Save();
						Material[] mats = TrainsOnWhichMatsAreToBeApplied[2].GetComponent<Renderer>().materials;
						matsNo = mats.Length;
						for(int MatsChangeCount = 0; MatsChangeCount < matsNo; MatsChangeCount++){
							mats[MatsChangeCount] = mats [MatsChangeCount];
						}
						// Train 3 changes only material slot 0, from Train3Mats[c-1].
						mats [0] = Train3Mats [0];
						TrainsOnWhichMatsAreToBeApplied[2].GetComponent<Renderer>().materials = mats;
						break;
					}
					case 2:{
						PlayerPrefs.SetInt("TrainColor", 2);
						PlayerPrefs.Save();
						Material[] mats = TrainsOnWhichMatsAreToBeApplied[2].GetComponent<Renderer>().materials;
						matsNo = mats.Length;
						for(int MatsChangeCount = 0; MatsChangeCount < matsNo; MatsChangeCount++){
							mats[MatsChangeCount] = mats [MatsChangeCount];
						}
						mats [0] = Train3Mats [1];
						TrainsOnWhichMatsAreToBeApplied[2].GetComponent<Renderer>().materials = mats;
						break;
					}
					case 3:{
						PlayerPrefs.SetInt("TrainColor", 3);
						PlayerPrefs.Save();
						Material[] mats = TrainsOnWhichMatsAreToBeApplied[2].GetComponent<Renderer>().materials;
						matsNo = mats.Length;
						for(int MatsChangeCount = 0; MatsChangeCount < matsNo; MatsChangeCount++){
							mats[MatsChangeCount] = mats [MatsChangeCount];
						}
						mats [0] = Train3Mats [2];
						TrainsOnWhichMatsAreToBeApplied[2].GetComponent<Renderer>().materials = mats;
						break;
					}
				}
				break;
			}
		}
	}
	
	public void Btn_WifiAndLocationOK_Pressed(){
		// Only hides the notice that WifiAndLocationCO showed.
		Panel_WifiAndLocation.SetActive(false);
	}
	
	/// <summary>
	/// Writes a default for each key that is missing and saves right away, so existing progress is
	/// never overwritten. Because it runs at the top of Start, every later PlayerPrefs read in this
	/// script sees a set value.
	/// </summary>
	private void PlayerPrefsCheck(){
		
		if(!PlayerPrefs.HasKey("FirstTimePlay")){
			PlayerPrefs.SetInt("FirstTimePlay", 0); //======Here 0 means that this is the first time this game has been played.
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("MyLocation")){
			// Stored only as a default string; no code here reads it.
			PlayerPrefs.SetString("MyLocation", "United States");
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("LocationNumber")){
			// Btn_PlayGame_Pressed later overwrites this with 1 or 2.
			PlayerPrefs.SetInt("LocationNumber", 0); //======Here 0 means the game will load the default scene.
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("MyMoney")){
			// Money starts at 0, so a new player cannot buy anything here, since every price check
			// needs money strictly greater than the price.
			PlayerPrefs.SetFloat("MyMoney", 0);
			PlayerPrefs.Save();
			
		}
		
		if(!PlayerPrefs.HasKey("PassengersDroppedSuccessfully")){
			PlayerPrefs.SetInt("PassengersDroppedSuccessfully", 0);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("DriverReputation")){
			PlayerPrefs.SetFloat("DriverReputation", 0.001f);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("DriverLevel")){
			// Shown in both driver level labels by Start and GUITextUpdate.
			PlayerPrefs.SetInt("DriverLevel", 1);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("TotalMissionsCompleted")){
			PlayerPrefs.SetInt("TotalMissionsCompleted", 0);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("SelectedTrain")){
			// Overwritten by Btn_PlayGame_Pressed just before a scene load.
			PlayerPrefs.SetInt("SelectedTrain", 1);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("TrainColor")){
			PlayerPrefs.SetInt("TrainColor", 1);
			PlayerPrefs.Save();
		}
		
		//============For Train 1============
		if(!PlayerPrefs.HasKey("Train1")){
			// Train 1 starts owned (1), so it can be played and upgraded from the first run.
			PlayerPrefs.SetInt("Train1", 1);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("Train1Engine")){
			// Upgrade levels start at 1, which is what the first engine and accuracy purchases
			// require.
			PlayerPrefs.SetInt("Train1Engine", 1);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("Train1Accuracy")){
			PlayerPrefs.SetInt("Train1Accuracy", 1);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("Train1Look")){
			// Look starts at 1 for every train, so the first look purchase goes through its
			// level-1 check at look image 1.
			PlayerPrefs.SetInt("Train1Look", 1);
			PlayerPrefs.Save();
		}
		
		//============For Train 2============
		if(!PlayerPrefs.HasKey("Train2")){
			// Trains 2 and 3 start locked (0). Btn_TrainBuy_Pressed sets them to 1.
			PlayerPrefs.SetInt("Train2", 0);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("Train2Engine")){
			PlayerPrefs.SetInt("Train2Engine", 1);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("Train2Accuracy")){
			PlayerPrefs.SetInt("Train2Accuracy", 1);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("Train2Look")){
			PlayerPrefs.SetInt("Train2Look", 1);
			PlayerPrefs.Save();
		}
		
		//============For Train 3============
		if(!PlayerPrefs.HasKey("Train3")){
			PlayerPrefs.SetInt("Train3", 0);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("Train3Engine")){
			PlayerPrefs.SetInt("Train3Engine", 1);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("Train3Accuracy")){
			PlayerPrefs.SetInt("Train3Accuracy", 1);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("Train3Look")){
			PlayerPrefs.SetInt("Train3Look", 1);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("SOUND")){
			// Sound and music default to on (1), which SoundCheck and MusicCheck turn into an
			// unmuted listener and playing music.
			PlayerPrefs.SetInt("SOUND", 1);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("MUSIC")){
			PlayerPrefs.SetInt("MUSIC", 1);
			PlayerPrefs.Save();
		}
		
	}
	
	/// <summary>
	/// Turns sound on. The button pair swaps so element 0 shows, matching the on state SoundCheck
	/// restores at load.
	/// </summary>
	public void Btn_SoundOn_Pressed(){
		ButtonClickAS.Play();
		
		Btn_Sound[0].SetActive(true);
		Btn_Sound[1].SetActive(false);
		
		// AudioListener.volume is global, so this affects every AudioSource, music included.
		AudioListener.volume = 1;
		
		PlayerPrefs.SetInt("SOUND", 1);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Turns sound off. The click plays before the volume drops to 0.
	/// </summary>
	public void Btn_SoundOff_Pressed(){
		ButtonClickAS.Play();
		
		Btn_Sound[1].SetActive(true);
		Btn_Sound[0].SetActive(false);
		
		AudioListener.volume = 0;
		
		PlayerPrefs.SetInt("SOUND", 0);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Resumes the menu music. UnPause continues a paused source from where it stopped.
	/// </summary>
	public void Btn_MusicOn_Pressed(){
		ButtonClickAS.Play();
		
		Btn_Music[0].SetActive(true);
		Btn_Music[1].SetActive(false);
		
		MainMenuBgMusicAS.UnPause();
		
		PlayerPrefs.SetInt("MUSIC", 1);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Pauses the menu music and stores MUSIC as 0, so MusicCheck keeps it paused on the next load.
	/// </summary>
	public void Btn_MusicOff_Pressed(){
		ButtonClickAS.Play();
		
		Btn_Music[1].SetActive(true);
		Btn_Music[0].SetActive(false);
		
		MainMenuBgMusicAS.Pause();
		
		PlayerPrefs.SetInt("MUSIC", 0);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Restores the sound state from PlayerPrefs at load. Only 1 and 0 are handled; any other
	/// stored value leaves the buttons and volume as the scene set them.
	/// </summary>
	private void SoundCheck(){
		if(PlayerPrefs.GetInt("SOUND") == 1){
			Btn_Sound[0].SetActive(true);
			Btn_Sound[1].SetActive(false);
			
			AudioListener.volume = 1;
		}
		
		else if(PlayerPrefs.GetInt("SOUND") == 0){
			Btn_Sound[0].SetActive(false);
			Btn_Sound[1].SetActive(true);
			
			AudioListener.volume = 0;
		}
	}
	
	/// <summary>
	/// Restores the music state at load. As with sound, only 1 and 0 are handled.
	/// </summary>
	private void MusicCheck(){
		if(PlayerPrefs.GetInt("MUSIC") == 1){
			Btn_Music[0].SetActive(true);
			Btn_Music[1].SetActive(false);
			
			MainMenuBgMusicAS.UnPause();
		}
		
		else if(PlayerPrefs.GetInt("MUSIC") == 0){
			Btn_Music[0].SetActive(false);
			Btn_Music[1].SetActive(true);
			
			MainMenuBgMusicAS.Pause();
		}
	}
	
	IEnumerator EnableTrainSelectionBtnCO(){
		// Used at startup: the train selection button appears after 0.5 seconds.
		yield return new WaitForSeconds(0.5f);
		Btn_TrainSelection.SetActive(true);
	}
	
	IEnumerator EnableTrainSelectionBtnCO2(){
		// Used when returning from the train screen: the button appears after 0.75 seconds, once
		// the grow animation is under way.
		yield return new WaitForSeconds(0.75f);
		Btn_TrainSelection.SetActive(true);
	}
	
	/// <summary>
	/// Sets every Animator bool this script uses to false. It is called once from Start, before any
	/// handler has changed them.
	/// </summary>
	private void AnimationsVariablesDefaultStates(){
		BigToSmallAnimator.SetBool("BigToSmallBool", false);
		BigToSmallAnimator.SetBool("SmallToBigBool", false);
		
		MMTrainSelectionPanelsAnimator.SetBool("MMTrainSelectionLeftToRightBool", false);
		MMTrainSelectionPanelsAnimator.SetBool("MMTrainSelectionRightToLeftBool", false);
		
		OverAllPanelAnimator.SetBool("Panel1_Forward", false);
		OverAllPanelAnimator.SetBool("Panel2_Forward", false);
		OverAllPanelAnimator.SetBool("Panel2_Backward", false);
		OverAllPanelAnimator.SetBool("Panel3_Backward", false);
		
		MMLocationsAnimation.SetBool("Location1to2", false);
		MMLocationsAnimation.SetBool("Location2to3", false);
		MMLocationsAnimation.SetBool("Location2to1", false);
		MMLocationsAnimation.SetBool("Location3to2", false);
		
		MMQuitBtnAnimator.SetBool("QuitBtnRTL", false);
		MMQuitBtnAnimator.SetBool("QuitBtnLTR", false);
		MMQuitMenuImgAnimator.SetBool("QuitMenuImgLTR", false);
		MMQuitMenuAnimator.SetBool("QuitMenuSmall", false);
		MMQuitMenuAnimator.SetBool("QuitMenuSmallSpiral", false);
		
		MMQuitPanelAnimator.SetBool("MMQuitPanelOff", false);
	}
	
	/// <summary>
	/// Restarts particle system 0 at random intervals of 3.5 to 10 seconds. Each run starts a new
	/// coroutine before ending, so one chain keeps going for as long as this object is active.
	/// </summary>
	IEnumerator PSCO1(){
		yield return new WaitForSeconds(Random.Range(3.5f, 10f));
		PS[0].Stop();
		// Stop followed by Play restarts the effect from the beginning, even if the previous run
		// is still playing.
		PS[0].Play();
		StartCoroutine(PSCO1());
	}
	
	IEnumerator PSCO2(){
		// Same restart loop for particle system 1, with a 3.5 to 12.5 second interval, so the two
		// effects rarely fire together.
		yield return new WaitForSeconds(Random.Range(3.5f, 12.5f));
		PS[1].Stop();
		PS[1].Play();
		StartCoroutine(PSCO2());
	}
	
	/// <summary>
	/// Refreshes both money labels and both driver level labels from PlayerPrefs. Purchases call it
	/// right after writing the new balance.
	/// </summary>
	private void GUITextUpdate(){
		TopPanel1_MyMoneyTxt.text = "$" + PlayerPrefs.GetFloat("MyMoney") + ".00";
		TopPanel2_MyMoneyTxt.text = "$" + PlayerPrefs.GetFloat("MyMoney") + ".00";
			
		TopPanel1_DriverLevelTxt.text = PlayerPrefs.GetInt("DriverLevel").ToString();
		TopPanel2_DriverLevelTxt.text = PlayerPrefs.GetInt("DriverLevel").ToString();		
	}
	
}
