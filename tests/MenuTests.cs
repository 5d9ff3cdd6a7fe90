/*
 * Drives the main menu through one Play session per block and checks both the saved PlayerPrefs
 * values and the visible state of named scene objects. Each Play is built empty, from a copied
 * prefs file, or with preset prefs written as "type key value" strings, and it is disposed at the
 * end of its using block. Do takes handler names, "wait N" for seconds and "key Escape"; Wait,
 * Active, Text, Get and Output let a test move time forward and read the scene and the logged
 * text. Timing checks bracket each delay with one wait just short of it and one just past it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu scene's jobs, M1 to M9 in shared/JOBS.md, run through the start.</summary>
public class MenuTests
{
    [Fact]
    public void M1_FirstRunSavesDefaultsShowsTheLocationNoticeAndKeepsProgress()
    {
        using (Play play = new Play())
        {
            // With no preset prefs, the first start writes the defaults: no money, driver level 1,
            // only the first train owned, and the location name.
            Assert.Equal(0f, PlayerPrefs.GetFloat("MyMoney"));
            Assert.Equal(1, PlayerPrefs.GetInt("DriverLevel"));
            Assert.Equal(new[] { 1, 0, 0 }, new[] { "Train1", "Train2", "Train3" }.Select(PlayerPrefs.GetInt));
            Assert.Equal("United States", PlayerPrefs.GetString("MyLocation"));
            // These values are 0/1 flags, so the AND is 1 only when sound, music and the third
            // train's engine level are all 1.
            Assert.Equal(1, PlayerPrefs.GetInt("SOUND") & PlayerPrefs.GetInt("MUSIC") & PlayerPrefs.GetInt("Train3Engine"));
            // Money shows with a dollar sign and two decimals, so 0 reads "$0.00" and 1500 reads
            // "$1500.00", with no thousands separator.
            Assert.Equal("$0.00", play.Text("TopPanel1_MyMoneyTxt"));
            Assert.Equal("$0.00", play.Text("TopPanel2_MyMoneyTxt"));
            Assert.Equal("1", play.Text("TopPanel2_DriverLevelTxt"));
            // The location notice appears between 1.9 and 2.1 seconds after start, and the two
            // waits bracket that moment.
            play.Wait(1.9f);
            Assert.False(play.Active("Panel_WifiAndLocation"));
            play.Wait(0.2f);
            Assert.True(play.Active("Panel_WifiAndLocation"));
            play.Do("Btn_WifiAndLocationOK_Pressed");
            Assert.False(play.Active("Panel_WifiAndLocation"));
        }
        // Saved progress is never overwritten by the defaults.
        using (Play play = new Play(1, null, "float MyMoney 1500", "int Train2 1", "int DriverLevel 4"))
        {
            // Train2 was preset to 1, so it stays owned instead of being reset to 0, and driver
            // level 4 shows in the first top panel.
            Assert.Equal(1500f, PlayerPrefs.GetFloat("MyMoney"));
            Assert.Equal(1, PlayerPrefs.GetInt("Train2"));
            Assert.Equal("$1500.00", play.Text("TopPanel1_MyMoneyTxt"));
            Assert.Equal("4", play.Text("TopPanel1_DriverLevelTxt"));
        }
    }

    [Fact]
    public void M2_SoundAndMusicSwitchAndAreRememberedOnTheNextStart()
    {
        string prefs;
        using (Play play = new Play())
        {
            // The path is kept so the second block can start from the file that this run wrote.
            prefs = play.PrefsPath;
            // Switching both off drops the volume to 0 and swaps the sound button pair, so
            // Btn_Sound1 shows and Btn_Sound0 is hidden.
            play.Do("Btn_SoundOff_Pressed", "Btn_MusicOff_Pressed");
            Assert.Equal(0, AudioListener.volume);
            Assert.False(play.Active("Btn_Sound0"));
            Assert.True(play.Active("Btn_Sound1"));
            Assert.Equal("paused", play.Get("MainMenuBgMusicAS").GetComponent<AudioSource>().ToString());
            // The copy is taken while the session is still open, and the second Play is built from
            // it so that it starts with sound and music off instead of with the defaults.
            System.IO.File.Copy(prefs, prefs + ".kept");
        }
        using (Play play = new Play(1, prefs + ".kept"))
        {
            Assert.Equal(0, AudioListener.volume);
            Assert.True(play.Active("Btn_Music1"));
            Assert.False(play.Get("MainMenuBgMusicAS").GetComponent<AudioSource>().isPlaying);
            // Turning both back on restores volume 1, restarts the menu music and stores 1 for
            // both flags.
            play.Do("Btn_SoundOn_Pressed", "Btn_MusicOn_Pressed");
            Assert.Equal(1, AudioListener.volume);
            Assert.True(play.Active("Btn_Music0"));
            Assert.True(play.Get("MainMenuBgMusicAS").GetComponent<AudioSource>().isPlaying);
            Assert.Equal(1, PlayerPrefs.GetInt("SOUND") & PlayerPrefs.GetInt("MUSIC"));
        }
    }

    [Fact]
    public void M3_QuitPanelOpensWithAnAdClosesOnNoAndQuitsOnYes()
    {
        using (Play play = new Play())
        {
            // Share plays the click sound, and the short wait separates it from the quit press.
            play.Do("Btn_Share_Pressed");
            Assert.True(play.Get("ButtonClickAS").GetComponent<AudioSource>().isPlaying);
            play.Wait(0.1f);
            play.Do("Btn_Quit_Pressed");
            Assert.True(play.Active("QuitPanel"));
            // Opening the quit panel also logs an interstitial ad.
            Assert.Contains("Ad shown: AdMob interstitial", play.Output);
            // After No, the panel still shows at 0.9 seconds and is gone by 1.1, so it closes
            // after a delay and not at once.
            play.Do("Btn_Quit_No_Pressed", "wait 0.9");
            Assert.True(play.Active("QuitPanel"));
            play.Wait(0.2f);
            Assert.False(play.Active("QuitPanel"));
            // Escape opens the same quit panel as the button does.
            play.Do("key Escape");
            Assert.True(play.Active("QuitPanel"));
            // Yes requests a quit only after the same 0.9 to 1.1 second delay.
            play.Do("Btn_Quit_Yes_Pressed", "wait 0.9");
            Assert.False(EngineLoop.QuitRequested);
            play.Wait(0.2f);
            Assert.True(EngineLoop.QuitRequested);
        }
    }

    [Fact]
    public void M4_BrowsingTrainsShowsPricesAndCoversUnownedUpgrades()
    {
        using (Play play = new Play())
        {
            play.Wait(1);
            // Entering train selection shows Train1 and logs a video ad, and after three seconds
            // the selection camera is on and the entry button is hidden.
            play.Do("Btn_TrainSelection_Pressed");
            Assert.True(play.Active("Train1"));
            Assert.Contains("Ad shown: Unity Ads video", play.Output);
            play.Wait(3);
            Assert.True(play.Active("TrainSelectionCam"));
            Assert.False(play.Active("Btn_TrainSelection"));
            // Next moves one train at a time. An unowned train shows the buy button and the full
            // cover, with prices of 500 for Train2 and 1500 for Train3.
            play.Do("Btn_NextTrain_Pressed");
            Assert.True(play.Active("Train2") && !play.Active("Train1"));
            Assert.True(play.Active("Btn_BuyTrain") && play.Active("RPanelFULLCover"));
            Assert.Equal("$500.00", play.Text("TrainPriceTxt"));
            play.Do("Btn_NextTrain_Pressed");
            Assert.Equal("$1500.00", play.Text("TrainPriceTxt"));
            // On Train3 the first group of upgrade buttons is not interactable.
            Assert.False(play.Get("Btns_TrainSelection1").GetComponent<Button>().interactable);
            // Leaving and coming back keeps the last viewed train, Train3, instead of returning to
            // Train1.
            play.Do("Btn_TrainSelection_Back_Pressed", "wait 3", "Btn_TrainSelection_Pressed");
            Assert.True(play.Active("Train3") && !play.Active("Train1"));
            // Two Previous presses go from Train3 back to Train1, which is owned, so the buy
            // button and the cover are hidden.
            play.Do("wait 3", "Btn_PreviousTrain_Pressed", "Btn_PreviousTrain_Pressed");
            Assert.True(play.Active("Train1") && !play.Active("Train2") && !play.Active("Train3"));
            Assert.False(play.Active("Btn_BuyTrain") || play.Active("RPanelFULLCover"));
            play.Do("Btn_TrainSelection_Back_Pressed", "wait 0.8");
            Assert.True(play.Active("Btn_TrainSelection"));
        }
    }

    [Fact]
    public void M5_BuyingATrainNeedsMoneyStrictlyOverItsPriceAndTakesIt()
    {
        // Money must be strictly above the price: with 500 against a price of 500, the buy is
        // refused, nothing is saved and a spoken message is logged.
        using (Play play = new Play(1, null, "float MyMoney 500"))
        {
            play.Do("Btn_TrainSelection_Pressed", "wait 3", "Btn_NextTrain_Pressed", "Btn_TrainBuy_Pressed");
            Assert.Equal(0, PlayerPrefs.GetInt("Train2"));
            Assert.Equal(500f, PlayerPrefs.GetFloat("MyMoney"));
            Assert.Contains("Spoken: You need more money to buy this train.", play.Output);
            // A value written straight to PlayerPrefs is seen by the next press. The buy then
            // marks Train2 as owned and leaves 600 - 500 = 100, shown in both top panels.
            PlayerPrefs.SetFloat("MyMoney", 600);
            play.Do("Btn_TrainBuy_Pressed");
            Assert.Equal(1, PlayerPrefs.GetInt("Train2"));
            Assert.Equal(100f, PlayerPrefs.GetFloat("MyMoney"));
            Assert.Equal("$100.00", play.Text("TopPanel1_MyMoneyTxt"));
            Assert.Equal("$100.00", play.Text("TopPanel2_MyMoneyTxt"));
            Assert.False(play.Active("Btn_BuyTrain") || play.Active("RPanelFULLCover"));
            Assert.Contains("Spoken: Congratulations you have purchased a new train.", play.Output);
        }
    }

    [Fact]
    public void M6_UpgradesStepThroughLevelsOneAtATime()
    {
        using (Play play = new Play(1, null, "float MyMoney 1000"))
        {
            // At engine level 1 the panel starts on its first image, and Next offers the step to
            // level 2 at 200.
            play.Do("Btn_TrainSelection_Pressed", "wait 3", "Btn_Engine_Pressed");
            Assert.True(play.Active("RPanel1") && play.Active("T1RPanel1Img0"));
            play.Do("Btn_NextModification_Pressed");
            Assert.Equal("Upgrade $200.00", play.Text("ModificationPriceTxt"));
            Assert.True(play.Active("Btn_BuyModification"));
            // Buying takes 1000 - 200 = 800 and sets Train1Engine to 2.
            play.Do("Btn_ModificationBuy_Pressed");
            Assert.Equal(2, PlayerPrefs.GetInt("Train1Engine"));
            Assert.Equal(800f, PlayerPrefs.GetFloat("MyMoney"));
            Assert.Equal("$800.00", play.Text("TopPanel2_MyMoneyTxt"));
            // A repeated buy of the same step is refused.
            play.Do("Btn_ModificationBuy_Pressed");
            Assert.Equal(2, PlayerPrefs.GetInt("Train1Engine"));
            Assert.Equal(800f, PlayerPrefs.GetFloat("MyMoney"));
            Assert.Contains("Spoken: You need more money to buy this feature.", play.Output);
            // The next step costs 500 and can be bought. Going back to the owned level-2 step
            // hides the buy button.
            play.Do("Btn_NextModification_Pressed");
            Assert.Equal("Upgrade $500.00", play.Text("ModificationPriceTxt"));
            Assert.True(play.Active("Btn_BuyModification"));
            play.Do("Btn_PreviousModification_Pressed");
            Assert.Equal("Upgrade $200.00", play.Text("ModificationPriceTxt"));
            Assert.False(play.Active("Btn_BuyModification"));
            // Back closes the engine panel within 1.1 seconds.
            play.Do("Btn_Engine_Back_Pressed", "wait 1.1");
            Assert.False(play.Active("RPanel1"));
            // Two Next presses select a step two levels ahead, so buying it is refused and
            // Train1Accuracy stays 1.
            play.Do("Btn_Accuracy_Pressed", "Btn_NextModification_Pressed", "Btn_NextModification_Pressed", "Btn_ModificationBuy_Pressed");
            Assert.Equal(1, PlayerPrefs.GetInt("Train1Accuracy"));
            // Stepping back and buying one level at a time reaches 3. The two steps together cost
            // 800 - 300 = 500.
            play.Do("Btn_PreviousModification_Pressed", "Btn_ModificationBuy_Pressed", "Btn_NextModification_Pressed", "Btn_ModificationBuy_Pressed");
            Assert.Equal(3, PlayerPrefs.GetInt("Train1Accuracy"));
            Assert.Equal(300f, PlayerPrefs.GetFloat("MyMoney"));
            // The look panel is RPanel3, and its first offered step costs 250.
            play.Do("Btn_Accuracy_Back_Pressed", "Btn_Look_Pressed");
            Assert.Equal("Upgrade $250.00", play.Text("ModificationPriceTxt"));
            Assert.True(play.Active("RPanel3"));
        }
    }

    [Fact]
    public void M7_ColourIsChosenOnceLookThreeIsOwned()
    {
        using (Play play = new Play(1, null, "int Train1Look 3"))
        {
            // Train1Look was preset to 3, so at the third look the colour cover is hidden.
            play.Do("Btn_TrainSelection_Pressed", "wait 3", "Btn_Look_Pressed", "Btn_NextModification_Pressed", "Btn_NextModification_Pressed");
            Assert.False(play.Active("RPanelColorCover"));
            // Each colour press moves one colour, and after three presses neither of the first two
            // colour panels shows.
            play.Do("Btn_NextColor_Pressed");
            Assert.True(play.Active("T1RPanel3ImgColorPanels0"));
            play.Do("Btn_NextColor_Pressed", "Btn_NextColor_Pressed");
            Assert.False(play.Active("T1RPanel3ImgColorPanels0") || play.Active("T1RPanel3ImgColorPanels1"));
            // Stepping back one and selecting saves TrainColor 3 and puts Train1Mats2 in material
            // slot 1 of the shown train.
            play.Do("Btn_PreviousColor_Pressed", "Btn_SelectColor_Pressed");
            Assert.Equal(3, PlayerPrefs.GetInt("TrainColor"));
            Assert.Equal("Train1Mats2", play.Get("TrainsOnWhichMatsAreToBeApplied0").GetComponent<Renderer>().materials[1].name);
        }
        using (Play play = new Play(1, null, "int Train1Look 2"))
        {
            play.Do("Btn_TrainSelection_Pressed", "wait 3", "Btn_Look_Pressed", "Btn_NextModification_Pressed", "Btn_NextModification_Pressed");
            // With the look only at level 2, the colour cover stays on.
            Assert.True(play.Active("RPanelColorCover"));
        }
    }

    [Fact]
    public void M8_RouteAndPlayLoadTheDrivingSceneWithTheSavedChoice()
    {
        using (Play play = new Play(1, null, "int Train2 1"))
        {
            // Train2 is preset as owned, and route selection shows the location cover after 0.6
            // seconds.
            play.Do("Btn_TrainSelection_Pressed", "wait 3", "Btn_NextTrain_Pressed", "Btn_LevelSelection_Pressed", "wait 0.6");
            Assert.True(play.Active("AllLocationsCover"));
            play.Do("Btn_LocationNext_Pressed", "wait 1.1");
            Assert.True(play.Active("LocationImg1") && !play.Active("LocationImg0"));
            // Back returns to train selection with Train2 still shown.
            play.Do("Btn_LocationPrevious_Pressed", "Btn_LocationNext_Pressed", "wait 1.1", "Btn_LevelSelection_Back_Pressed", "wait 1.1");
            Assert.False(play.Active("AllLocationsCover"));
            Assert.True(play.Active("TrainSelectionCam") && play.Active("Train2") && !play.Active("Train1"));
            // One location step forward before Play loads scene 1 and saves location 2 and train
            // 2, both counted from 1.
            play.Do("Btn_LevelSelection_Pressed", "wait 2", "Btn_LocationNext_Pressed", "Btn_PlayGame_Pressed");
            Assert.Contains("Scene loaded: 1 Driving", play.Output);
            Assert.Equal(2, PlayerPrefs.GetInt("LocationNumber"));
            Assert.Equal(2, PlayerPrefs.GetInt("SelectedTrain"));
            play.Wait(0.1f);
            // The driving scene shows TrainModels1 for the second train, so model objects count
            // from 0.
            Assert.True(play.Active("TrainModels1"));
        }
    }

    [Fact]
    public void M8_AnUnownedTrainDoesNotStartAndRouteThreeSavesNoLocation()
    {
        using (Play play = new Play())
        {
            // With nothing preset, Train2 is not owned, and two Next presses reach the third
            // location.
            play.Do("Btn_TrainSelection_Pressed", "wait 3", "Btn_NextTrain_Pressed", "Btn_LevelSelection_Pressed", "wait 2");
            play.Do("Btn_LocationNext_Pressed", "Btn_LocationNext_Pressed", "Btn_PlayGame_Pressed", "wait 0.1");
            // Nothing loads here: the scene stays MainMenu, LocationNumber stays 0 and
            // SelectedTrain keeps the default 1.
            Assert.Equal("MainMenu", EngineLoop.SceneName);
            Assert.Equal(0, PlayerPrefs.GetInt("LocationNumber"));
            Assert.Equal(1, PlayerPrefs.GetInt("SelectedTrain"));
        }
    }

    [Fact]
    public void M9_SevenCreditsBringTheButtonThatOpensAndClosesTheCredits()
    {
        using (Play play = new Play())
        {
            play.Wait(0.1f);
            // Six presses of one credit bring the count to 7, so the count starts at 1. Reaching 7
            // plays SomeSound.
            for (int i = 0; i < 6; i++)
                play.Do("Btn_CreditsPlus_Pressed 1");
            Assert.Equal(7, PlayerPrefs.GetInt("CREDITS"));
            Assert.True(play.Get("SomeSound").GetComponent<AudioSource>().isPlaying);
            play.Wait(5);
            // Within five seconds, a credits button is created under ParentUIElement.
            GameObject button = play.Get("Btn_Credits(Clone)");
            Assert.Same(play.Get("ParentUIElement").transform, button.transform.parent);
            // Clicking it creates the credits panel. The panel's first child closes it, after
            // which the panel is no longer found.
            button.GetComponent<Button>().onClick.Invoke();
            GameObject panel = play.Get("Panel_Credits(Clone)");
            panel.transform.GetChild(0).GetComponent<Button>().onClick.Invoke();
            Assert.Null(EngineLoop.Find("Panel_Credits(Clone)"));
            // Ten seconds later there is still exactly one credits button, so it is not created
            // again.
            play.Wait(10);
            Assert.Single(EngineLoop.SceneObjects, go => go.name == "Btn_Credits(Clone)");
        }
    }

    [Fact]
    public void M9_BelowSevenNoButtonAndOnlyExactlySevenPlaysTheSound()
    {
        using (Play play = new Play())
        {
            play.Wait(0.1f);
            // Starting from 1 and adding 5 gives 6, so after six seconds there is no sound and no
            // button.
            play.Do("Btn_CreditsPlus_Pressed 5", "wait 6");
            Assert.False(play.Get("SomeSound").GetComponent<AudioSource>().isPlaying);
            Assert.Null(EngineLoop.Find("Btn_Credits(Clone)"));
            // Adding 2 more gives 8, which skips past 7, so the sound stays off because only
            // landing exactly on 7 triggers it.
            play.Do("Btn_CreditsPlus_Pressed 2");
            Assert.False(play.Get("SomeSound").GetComponent<AudioSource>().isPlaying);
        }
    }
}
