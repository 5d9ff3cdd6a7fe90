/*
 * Drives the game's driving scene end to end, opening one Play session per test in a using block
 * so it is disposed when the test ends. Each test starts Play with saved preferences written as
 * "type key value" strings and enters the scene with Drive or with the menu buttons. It then steps
 * the game with Do (button names, "wait", "key" and value commands), Wait and Until. It asserts on
 * active objects, texts, materials, the printed Output, and the static Time.timeScale, PlayerPrefs
 * and GameController fields. Random missions are pinned with Play.SeedFor, whose predicate repeats
 * the expected r.Next draws and captures values such as the destination stop.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The driving scene's jobs, G1 to G14 in shared/JOBS.md, run through the start.</summary>
public class DrivingTests
{
    /// <summary>
    /// Escaping keeps "." and "$" literal, so "a." cannot also match "ab"; matches do not overlap,
    /// so Count("aaa", "aa") is 1.
    /// </summary>
    private static int Count(string text, string part)
    {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    /// <summary>The round's three pickups are marked on their 3D stops and every other stop is plain.</summary>
    private static void AssertOnlyPickupsMarked(Play play)
    {
        // Stops run from 1 to 15 and are named with two digits, so stop 3 is checked as
        // "TrainStop03". A stop that has a pickup must carry TrainStopsMats1 and every other stop
        // TrainStopsMats0, so no destination mark (TrainStopsMats2) may be left over.
        var pickups = play.Pickups();
        for (int stop = 1; stop < 16; stop++)
            Assert.Equal(pickups.Any(p => p.Stop == stop) ? "TrainStopsMats1" : "TrainStopsMats0", play.Material("TrainStop" + stop.ToString("00")));
    }

    [Fact]
    public void G1_ARoundShowsTheTrainSetsItsTopSpeedAndMarksThreePickups()
    {
        // With Train2 at 1 and Train2Engine at 3 in the prefs, and Drive(2), the asserts expect
        // the second train model and a throttle top of 65 instead of train 1's 30.
        using (Play play = new Play(1, null, "int Train2 1", "int Train2Engine 3"))
        {
            play.Drive(2);
            Assert.True(play.Active("TrainModels1") && !play.Active("TrainModels0"));
            Assert.Equal(65, play.Get("SliderV").GetComponent<Slider>().maxValue);
            var pickups = play.Pickups();
            // The three pickups are expected in a fixed order: one among stops 1 to 5, one at stop
            // 8 and one among stops 11 to 15.
            Assert.InRange(pickups[0].Stop, 1, 5);
            Assert.Equal(8, pickups[1].Stop);
            Assert.InRange(pickups[2].Stop, 11, 15);
            foreach (var (stop, count) in pickups)
            {
                Assert.Equal("TrainStopsMats1", play.Material("TrainStop" + stop.ToString("00")));
                // Each pickup's 2D marker must be on layer 17, and its count sign must use the
                // material named for that pickup's passenger count.
                Assert.Equal(17, play.Get("TrainStops2D" + stop).layer);
                Assert.True(play.Active("TrainStopsPassengersNumber" + stop));
                Assert.Equal("TrainStopsPassengersNumberMats" + count, play.Material("TrainStopsPassengersNumber" + stop));
            }
            Assert.Equal("New York", play.Get("CityNamesTxt0").GetComponent<TextMesh>().text);
            Assert.Equal("Phoenix", play.Get("BillBoardsCityName5Txt0").GetComponent<TextMesh>().text);
            // The string compare relies on Vector3.ToString dropping trailing zeros.
            Assert.Equal("(0, 300, -175)", play.Get("MainCamera").transform.localPosition.ToString());
            Assert.False(play.Active("Panel_AllPopups13"));
            // Popup 13 is not up at the start and shows within 0.8 s; its prompt is spoken within
            // a further 3.1 s.
            play.Wait(0.8f);
            Assert.True(play.Active("Panel_AllPopups13"));
            play.Wait(3.1f);
            Assert.Contains("Spoken: Look for the blue marks on the map. And go there to get a mission.", play.Output);
        }
    }

    [Fact]
    public void G2_TheThrottleMovesTheTrainTheBrakeStopsItAndTheHudFollows()
    {
        using (Play play = new Play())
        {
            play.Drive();
            play.Do("ChangeSpeed 100", "wait 0.2");
            // The speed is still 0 at 0.2 s after the throttle moves and has one step at 0.3 s, so
            // the first step lands between the two.
            Assert.Equal(0, play.Train.speed);
            play.Wait(0.1f);
            // The slider stops at train 1's top speed, 30: the first step is 30 / 50.
            Assert.Equal(0.6f, play.Train.speed);
            play.Until(() => play.Get("Train").transform.position.x > 140);
            // SpeedTxt must show exactly speed.ToString(), with no rounding or unit added.
            Assert.Equal(play.Train.speed.ToString(), play.Text("SpeedTxt"));
            Assert.False(play.Active("Panel_AllPopups13"));
            play.Do("Btn_Break_Pressed");
            play.Until(() => play.Train.speed < 0.1f, 10);
            // The count is taken once the brake has the speed below 0.1, so later counts only see
            // new prompts; one more second must bring the speed to exactly 0.
            int before = Count(play.Output, "Spoken: Look for the blue");
            play.Wait(1);
            Assert.Equal(0, play.Train.speed);
            play.Wait(2);
            Assert.Equal("$0.00", play.Text("MoneyTxt"));
            Assert.Equal("0", play.Text("PassengersTxt"));
            Assert.Equal("1", play.Text("DriverLevelTxt"));
            Assert.Equal("0", play.Text("DriverReputationNumberAlways"));
            // Standing still, the idle prompt comes every 400 frames.
            play.Wait(3.5f);
            // At 6.5 s into the stop the prompt count is unchanged. Popup 0 then shows within 2 s
            // with one new prompt, and 7 s later a second prompt comes.
            Assert.Equal(before, Count(play.Output, "Spoken: Look for the blue"));
            play.Until(() => play.Active("Panel_AllPopups0"), 2);
            play.Wait(0.1f);
            Assert.Equal(before + 1, Count(play.Output, "Spoken: Look for the blue"));
            play.Wait(7);
            Assert.Equal(before + 2, Count(play.Output, "Spoken: Look for the blue"));

            // horn.Stop clears the first sound, so isPlaying reflects only later presses. A press
            // 1.4 s after the first does nothing, while a press 1.6 s after plays again.
            AudioSource horn = play.Get("HornAS").GetComponent<AudioSource>();
            play.Do("Btn_Horn_Pressed");
            Assert.True(horn.isPlaying);
            horn.Stop();
            play.Do("wait 1.4", "Btn_Horn_Pressed");
            Assert.False(horn.isPlaying);
            play.Do("wait 0.2", "Btn_Horn_Pressed");
            Assert.True(horn.isPlaying);
        }
    }

    [Fact]
    public void G2_ThrottleAndBrakeStepsTakeTheirShareEveryQuarterSecond()
    {
        using (Play play = new Play())
        {
            play.Drive();
            // One step has landed by 0.26 s and a second by 0.51 s, so steps come every 0.25 s; a
            // throttle of 5 gives 0.3, then 0.6.
            play.Do("ChangeSpeed 5", "wait 0.26");
            Assert.Equal(0.3f, play.Train.speed);
            play.Do("wait 0.25");
            Assert.Equal(0.6f, play.Train.speed);
            play.Wait(10);
            float v = play.Train.speed;
            // After 10 s the speed is close to the throttle of 5 but need not reach it, hence the
            // range 4.2 to 5.
            Assert.InRange(v, 4.2f, 5);
            // Braking sets the throttle to 0, whose chain takes a fifteenth of the gap; the brake then halves the rest.
            float rest = (float)Math.Round(v - (float)Math.Round(v / 15, 2), 1);
            play.Do("Btn_Break_Pressed", "wait 0.26");
            // Worked with v = 4.5: the throttle step takes round(4.5 / 15, 2) = 0.3, leaving 4.2;
            // the brake then takes round(4.2 / 2, 2) = 2.1, so 2.1 is expected after one 0.26 s
            // step.
            Assert.Equal((float)Math.Round(rest - (float)Math.Round(rest / 2, 2), 1), play.Train.speed);
            play.Wait(1);
            Assert.Equal(0, play.Train.speed);
        }
    }

    [Fact]
    public void G2_TheIdlePromptIsHeldBackWhilePopupThirteenShows()
    {
        using (Play play = new Play())
        {
            play.Drive();
            // After 12 s popup 13 is still up, and the idle prompt has been spoken only once (the
            // start prompt timed in G1).
            play.Wait(12);
            Assert.True(play.Active("Panel_AllPopups13"));
            Assert.False(play.Active("Panel_AllPopups0"));
            Assert.Equal(1, Count(play.Output, "Spoken: Look for the blue"));
            // Dismissing popup 13 lets popup 0 and the held prompt come within 0.1 s.
            play.Do("Btn_PanelGameStartDisable_Pressed", "wait 0.1");
            Assert.True(play.Active("Panel_AllPopups0"));
            Assert.Equal(2, Count(play.Output, "Spoken: Look for the blue"));
        }
    }

    [Fact]
    public void G3_SteeringTurnsItsImageSpringsBackAndTakesTheJunction()
    {
        using (Play play = new Play())
        {
            play.Drive();
            // The steering image must carry the negated slider value as its quaternion z, so a
            // slider at 0.5 gives z = -0.5.
            play.Do("ChangeDirection 0.5");
            Assert.Equal(-0.5f, play.Get("SliderHRotatingImg").transform.localRotation.z);
            // SliderPositionReset must bring both the slider and the image back to 0 within 1 s.
            play.Do("SliderPositionReset", "wait 1");
            Assert.Equal(0, play.Get("SliderH").GetComponent<Slider>().value);
            Assert.Equal(0, play.Get("SliderHRotatingImg").transform.localRotation.z);
            // At throttle 10 with full steer, the train takes the junction, heads to negative z
            // and ends on Path10.
            play.Do("ChangeSpeed 10", "ChangeDirection 1");
            play.Until(() => play.Get("Train").transform.position.z < -10);
            Assert.Equal("Path10", play.Train.pathContainer.name);
        }
    }

    [Theory]
    [InlineData(1, 25, "Path3")]
    [InlineData(2, 25, "Path10")]
    [InlineData(2, 30, "Path3")]
    [InlineData(3, 30, "Path10")]
    public void G3_TheJunctionIsRefusedAbove70Or90PercentOfTopSpeedByAccuracy(int accuracy, int throttle, string path)
    {
        // Train 1 tops out at 30 (see G2), so 70% is 21 and 90% is 27. Accuracy 1 must refuse 25
        // (Path3), accuracy 2 must take 25 but refuse 30, and accuracy 3 must take 30 (Path10).
        using (Play play = new Play(1, null, "int Train1Accuracy " + accuracy))
        {
            play.Drive();
            play.Do("ChangeSpeed " + throttle, "ChangeDirection 1");
            // The wait ends either way: x past 460 means the train went straight on and z below
            // -10 means it turned, so both outcomes reach the assert.
            play.Until(() => play.Get("Train").transform.position.x > 460 || play.Get("Train").transform.position.z < -10);
            Assert.Equal(path, play.Train.pathContainer.name);
        }
    }

    [Theory]
    [InlineData(1, "CountDownTimerTxt", "Drop the passengers to station number")]
    [InlineData(2, "DistanceMeterTxt", "But remember, you are low on fuel.")]
    [InlineData(3, "PatientHealthCountDownTimerTxt", "You have patients on your train.")]
    [InlineData(4, "CountDownTimerTxt", "Drop the passengers to station number")]
    public void G4_StoppingAtAMarkedStopBoardsItsPassengersAndStartsAMission(int type, string timer, string briefing)
    {
        using (Play play = new Play(1, null, "int FirstTimePlay 2"))
        {
            play.Drive();
            var pickup = play.Pickups()[0];
            play.StopAt(pickup.Stop);
            Assert.Contains("Train Stopped on RIGHT Stop", play.Output);
            Assert.True(play.Active("Panel_DoorsAreOpenDialog"));
            // The doors dialog holds time at 0 until OpenDoors answers it; time then runs at 1
            // again.
            Assert.Equal(0, Time.timeScale);
            int destination = 0;
            // The predicate records the drawn destination; its "> 0" is always true for Next(1,
            // 16), so only the mission type filters the seed.
            play.OpenDoors(Play.SeedFor(r => (destination = r.Next(1, 16)) > 0 && Play.Type(r.Next(1, 9)) == type));
            Assert.Equal(1, Time.timeScale);
            play.Wait(0.1f);
            Assert.Equal(pickup.Count.ToString(), play.Text("PassengersTxt"));
            Assert.Equal("HAVING_PASSENGERS", GameController.GAME_State);
            Assert.False(play.Active("TrainStopsPassengersNumber" + pickup.Stop));
            // The destination gets the TrainStopsMats2 mark and layer 17, and type 4 shares
            // mission panel 1 and popup 1 with type 1.
            Assert.Equal("TrainStopsMats2", play.Material("TrainStop" + destination.ToString("00")));
            Assert.Equal(17, play.Get("TrainStops2D" + destination).layer);
            Assert.True(play.Active("MissionPanels" + (type == 4 ? 1 : type)) && !play.Active("MissionPanels0"));
            Assert.True(play.Active("InfoPanelMissions" + type));
            play.Wait(2.1f);
            Assert.Contains(briefing, play.Output);
            Assert.True(play.Active("Panel_AllPopups" + (type == 4 ? 1 : type)));
            // These are the expected timers 2.2 s into the mission. Type 2 shows 100, 150 or 200
            // (G6's 1000 to 2000 over 10), type 3 shows 2, and the others show 178, 238 or 298 for
            // a limit of 180, 240 or 300 s.
            Assert.Contains(type == 2 ? new[] { "100", "150", "200" } : type == 3 ? new[] { "2" } : new[] { "178", "238", "298" }, t => t == play.Text(timer));
        }
    }

    [Fact]
    public void G4_TheDoorsOpenOnlyBelowSpeedTwoAndOnlyAtAMarkedStop()
    {
        using (Play play = new Play(1, null, "int FirstTimePlay 2"))
        {
            play.Drive();
            var pickups = play.Pickups();
            // Pickup 0 lies among stops 1 to 5 (G1), so this picks the first of those that is not
            // the pickup: stop 2 if the pickup is at 1, otherwise stop 1.
            int unmarked = Enumerable.Range(1, 5).First(s => s != pickups[0].Stop);
            play.StopAt(unmarked);
            Assert.Contains("Train Stopped on WRONG Stop", play.Output);
            Assert.False(play.Active("Panel_DoorsAreOpenDialog"));
            // After 3 s at throttle 10 the train is moving, so opening the doors is refused and
            // the state stays NOT_HAVING_PASSENGERS.
            play.Do("ChangeSpeed 10", "wait 3", "Btn_OpenDoors_Pressed");
            Assert.Contains("Can not open doors now.", play.Output);
            Assert.Equal("NOT_HAVING_PASSENGERS", GameController.GAME_State);
            Assert.True(play.Active("Btn_OpenDoors"));
        }
    }

    [Theory]
    [InlineData(1, 7)]
    [InlineData(2, 9)]
    [InlineData(3, 12)]
    [InlineData(4, 15)]
    public void G5_DeliveringPaysByMissionTypeAndRaisesReputationPastALevel(int type, int fare)
    {
        using (Play play = new Play(1, null, "int FirstTimePlay 2", "float DriverReputation 0.98", "int DriverLevel 2", "int PassengersDroppedSuccessfully 10"))
        {
            play.Drive();
            var pickup = play.Pickups()[0];
            play.StopAt(pickup.Stop);
            int destination = 0;
            // The destination must be the stop right after the pickup; Next(1, 4) > 0 only spends
            // a draw, and Next(10, 20) must come out as 19.
            play.OpenDoors(Play.SeedFor(r => (destination = r.Next(1, 16)) == pickup.Stop + 1
                && Play.Type(r.Next(1, 9)) == type && r.Next(1, 4) > 0 && r.Next(10, 20) == 19));
            play.StopAt(destination);
            Assert.Contains("Train Stopped on RIGHT Stop", play.Output);
            play.Wait(0.5f);
            Assert.True(play.Active("Panel_DoorsAreOpenDialog2"));
            play.Until(() => play.Active("Btn_OK_PanelOpenDoorsOK"), 30);
            // The fare is per passenger, so a type 3 mission with 2 passengers shows "+24".
            Assert.Equal("+" + fare * pickup.Count, play.Text("MoneyGotTxt"));
            play.Do("Btn_OK_PanelOpenDoorsOK", "Btn_OpenDoors_Pressed");
            Assert.False(play.Active("Panel_DoorsAreOpenDialog2"));
            Assert.Equal(fare * pickup.Count, PlayerPrefs.GetFloat("MyMoney"));
            Assert.Equal(3, PlayerPrefs.GetInt("DriverLevel"));
            // The first passenger's 0.05 takes 0.98 past 1, so the level rises to 3 and reputation
            // restarts from 0. Each further passenger adds 0.05, so 3 passengers leave 0.10,
            // checked to 3 decimals.
            Assert.Equal(0.05f * (pickup.Count - 1), PlayerPrefs.GetFloat("DriverReputation"), 3);
            Assert.Equal(10 + pickup.Count, PlayerPrefs.GetInt("PassengersDroppedSuccessfully"));
            // FirstTimePlay rises from 2 to 3 on delivery, and exactly two video ads have been
            // shown in the run by this point.
            Assert.Equal(3, PlayerPrefs.GetInt("FirstTimePlay"));
            Assert.Equal("NOT_HAVING_PASSENGERS", GameController.GAME_State);
            Assert.Contains("Spoken: Mission successful. Well done!", play.Output);
            Assert.Equal(2, Count(play.Output, "Ad shown: Unity Ads video"));
            play.Wait(0.1f);
            Assert.True(play.Active("Panel_AllPopups5"));
            Assert.True(play.Active("MissionPanels0"));
            // After delivery the mission panel returns to panel 0, the distance count resets and
            // fresh pickups are marked.
            Assert.Equal("0", play.Text("DistanceTravelledTxt"));
            AssertOnlyPickupsMarked(play);
        }
    }

    [Fact]
    public void G5_WhileTheRewardDialogIsOpenPromptsAreSpokenWithoutTheirPanel()
    {
        using (Play play = new Play(1, null, "int FirstTimePlay 2"))
        {
            play.Drive();
            int pickup = play.Pickups()[0].Stop;
            play.StopAt(pickup);
            // The mission is type 1 to the next stop. 6 s after arriving, the reward dialog is
            // still open and the hurry prompt is spoken once more, but its popup 14 stays hidden.
            play.OpenDoors(Play.SeedFor(r => r.Next(1, 16) == pickup + 1 && Play.Type(r.Next(1, 9)) == 1));
            play.StopAt(pickup + 1);
            int before = Count(play.Output, "Spoken: Time is ticking. Hurry up!");
            play.Wait(6);
            Assert.True(play.Active("Panel_DoorsAreOpenDialog2"));
            Assert.Equal(before + 1, Count(play.Output, "Spoken: Time is ticking. Hurry up!"));
            Assert.False(play.Active("Panel_AllPopups14"));
        }
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void G6_EachMissionFailsAtItsLimitAndCostsReputationDownALevel(int type)
    {
        using (Play play = new Play(1, null, "int FirstTimePlay 2", "float DriverReputation 0.02", "int DriverLevel 2"))
        {
            play.Drive();
            var pickup = play.Pickups()[0];
            play.StopAt(pickup.Stop);
            int limit = 0, failure = 0;
            // limit takes the drawn Next(1, 4) index, 1 to 3 (index 0 is never drawn). Type 2
            // reads it as a distance of 1000 to 2000, and types 1 and 3 as seconds from 180 to
            // 300. failure records the Next(10, 20) draw of 10 to 19.
            play.OpenDoors(Play.SeedFor(r => r.Next(1, 16) > 0 && Play.Type(r.Next(1, 9)) == type
                && (limit = (type == 2 ? new[] { 0, 1000, 1500, 2000 } : new[] { 0, 180, 240, 300 })[r.Next(1, 4)]) > 0 && (failure = r.Next(10, 20)) > 0));
            play.Wait(0.1f);
            string failed = new[] { "", "Drive fast next time.", "You are out of fuel.", "Patient died due to your slow speed.", "Train engine has been seized." }[type];
            if (type == 1 || type == 3)
            {
                // Counting the 0.1 s above, types 1 and 3 must not have failed at limit - 0.4 s
                // and must have failed by limit + 0.6 s; for a limit of 180 that is 179.6 s and
                // 180.6 s.
                play.Wait(limit - 0.5f);
                Assert.DoesNotContain(failed, play.Output);
                play.Wait(1);
            }
            else if (type == 2)
            {
                // The meter shows a tenth of the limit, so 1000 reads 100. Driving at 30 must not
                // fail before the travelled count reaches one under that figure, and must fail
                // soon after.
                Assert.Equal((limit / 10).ToString(), play.Text("DistanceMeterTxt"));
                play.Do("ChangeSpeed 30");
                play.Until(() => float.Parse(play.Text("DistanceTravelledTxt")) >= limit / 10 - 1, 200);
                Assert.DoesNotContain(failed, play.Output);
                play.Until(() => play.Output.Contains(failed), 3);
            }
            else
            {
                // Half a second after the drawn failure time, panel 4 shows an emergency count of
                // 34 to 45. The mission must not fail one second before that count ends, and must
                // fail by its end.
                play.Wait(failure + 0.5f);
                Assert.True(play.Active("MissionPanels4"));
                int emergency = int.Parse(play.Text("EmergencyStopCountDownTimerTxt"));
                Assert.InRange(emergency, 34, 45);
                play.Wait(emergency - 1);
                Assert.DoesNotContain(failed, play.Output);
                play.Wait(1);
            }
            Assert.Contains("Spoken: Mission failed. " + failed, play.Output);
            Assert.True(type != 4 || play.Output.Contains("Spoken: Train engine is damaged."));
            Assert.True(play.Active("Panel_AllPopups" + (5 + type)) && play.Active("Panel_AllPopups10"));
            Assert.Equal(1, PlayerPrefs.GetInt("DriverLevel"));
            // The loss takes 0.02 below 0, so the level drops to 1 and reputation restarts from 1.
            // Each further passenger costs 0.05, so 3 passengers leave 0.90.
            Assert.Equal(1 - 0.05f * (pickup.Count - 1), PlayerPrefs.GetFloat("DriverReputation"), 3);
            Assert.Equal("NOT_HAVING_PASSENGERS", GameController.GAME_State);
            Assert.Equal("0", play.Text("PassengersTxt"));
            // Exactly two "Stops:" debug logs are expected by now, and the stops must show only
            // the pickup marks again.
            Assert.Equal(2, Count(play.Output, "Debug.Log: Stops:"));
            AssertOnlyPickupsMarked(play);
            play.Wait(1);
            // An interstitial ad must follow within one more second.
            Assert.Contains("Ad shown: AdMob interstitial", play.Output);
        }
    }

    [Theory]
    [InlineData(0)]
    [InlineData(25)]
    public void G7_LeavingAMissionDropsThePassengersWithoutPenalty(float secondsBeforeLeaving)
    {
        using (Play play = new Play(1, null, "int FirstTimePlay 2", "float DriverReputation 0.5"))
        {
            play.Drive();
            play.StopAt(play.Pickups()[0].Stop);
            // The mission is type 4 to a stop from 6 up. After 25 s the engine failure drawn at 10
            // to 19 s (see G6) has shown panel 4; at 0 s it has not.
            play.OpenDoors(Play.SeedFor(r => r.Next(1, 16) > 5 && Play.Type(r.Next(1, 9)) == 4));
            play.Wait(secondsBeforeLeaving);
            Assert.Equal(secondsBeforeLeaving > 0, play.Active("MissionPanels4"));
            play.Do("Btn_LeaveMission_Pressed");
            Assert.True(play.Active("Panel_LeaveMissionDialog"));
            // The leave dialog freezes time. No closes it and keeps the mission; Yes drops the
            // passengers and leaves reputation at 0.5.
            Assert.Equal(0, Time.timeScale);
            play.Do("Btn_LeaveMission_No_Pressed");
            Assert.False(play.Active("Panel_LeaveMissionDialog"));
            Assert.Equal("HAVING_PASSENGERS", GameController.GAME_State);
            play.Do("Btn_LeaveMission_Pressed", "Btn_LeaveMission_Yes_Pressed", "wait 0.1");
            Assert.Equal(1, Time.timeScale);
            Assert.Equal("NOT_HAVING_PASSENGERS", GameController.GAME_State);
            Assert.Equal("0", play.Text("PassengersTxt"));
            Assert.Equal(0.5f, PlayerPrefs.GetFloat("DriverReputation"));
            Assert.True(play.Active("MissionPanels0") && !play.Active("MissionPanels1") && !play.Active("MissionPanels4"));
            AssertOnlyPickupsMarked(play);
            int damaged = Count(play.Output, "Train engine is damaged.");
            // 200 s is far past the 10 to 19 s engine-failure draw, so no late failure or damage
            // message may appear once the mission is left.
            play.Wait(200);
            Assert.DoesNotContain("Mission failed", play.Output);
            Assert.Equal(damaged, Count(play.Output, "Train engine is damaged."));
            Assert.False(play.Active("MissionPanels4"));
            AssertOnlyPickupsMarked(play);
        }
    }

    [Fact]
    public void G8_PauseFreezesTimeResumeRunsItAndTheMenuAndRestartReload()
    {
        using (Play play = new Play())
        {
            play.Drive();
            // Pause shows its panel and an interstitial at once, but time only stops between 0.7 s
            // and 0.8 s later.
            play.Do("Btn_Pause_Pressed");
            Assert.True(play.Active("Panel_Pause"));
            Assert.Contains("Ad shown: AdMob interstitial", play.Output);
            play.Wait(0.7f);
            Assert.Equal(1, Time.timeScale);
            play.Wait(0.1f);
            Assert.Equal(0, Time.timeScale);
            // After Escape and then Resume, time runs at once and the panel is gone within 0.6 s.
            play.Do("key Escape", "Btn_Resume_Pressed");
            Assert.Equal(1, Time.timeScale);
            play.Wait(0.6f);
            Assert.False(play.Active("Panel_Pause"));
            play.Wait(0.5f);
            Assert.Equal(1, Time.timeScale);
            // Escape opens the pause again with time stopped, but the interstitial count stays at
            // one.
            play.Do("key Escape", "wait 1");
            Assert.True(play.Active("Panel_Pause"));
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(1, Count(play.Output, "Ad shown: AdMob interstitial"));
            play.Do("Btn_Restart_Pressed");
            // Restart sets time back to 1 and loads scene 1 "Driving" a second time. Main Menu
            // from a new pause also restores time and switches to MainMenu.
            Assert.Equal(1, Time.timeScale);
            Assert.Equal(2, Count(play.Output, "Scene loaded: 1 Driving"));
            play.Do("wait 1", "Btn_Pause_Pressed", "wait 1", "Btn_MainMenu_Pressed");
            Assert.Equal(1, Time.timeScale);
            Assert.Equal("MainMenu", EngineLoop.SceneName);
        }
    }

    [Fact]
    public void G9_CameraInfoPanelMapTogglesAndVoiceSettings()
    {
        using (Play play = new Play(1, null, "int Train1Look 2"))
        {
            play.Drive();
            // The camera button cycles through three local positions and is back at the start one
            // after the third press.
            Transform camera = play.Get("MainCamera").transform;
            play.Do("Btn_CameraChange_Pressed");
            Assert.Equal("(9, 42.5, 88)", camera.localPosition.ToString());
            play.Do("Btn_CameraChange_Pressed");
            Assert.Equal("(0, 75, 10)", camera.localPosition.ToString());
            play.Do("Btn_CameraChange_Pressed");
            Assert.Equal("(0, 300, -175)", camera.localPosition.ToString());

            // With Train1Look 2 the headlight lock is hidden. The first press turns on the
            // headlights with sprite 1, and the second press turns them off.
            Assert.False(play.Active("Btn_HeadLightsLock"));
            play.Do("Btn_HeadLight_Pressed");
            Assert.True(play.Active("HeadLights0") && play.Active("HeadLights2"));
            Assert.Equal("Btn_HeadLightsSprite1", play.Get("Btn_HeadLights").GetComponent<Image>().overrideSprite.name);
            play.Do("Btn_HeadLight_Pressed");
            Assert.False(play.Active("HeadLights1"));

            play.Do("Btn_InfoPanel_Pressed");
            Assert.True(play.Active("Panel_Info"));
            // The info panel toggles, and after the second press it is gone within 0.8 s.
            play.Do("Btn_InfoPanel_Pressed", "wait 0.8");
            Assert.False(play.Active("Panel_Info"));

            play.Do("Btn_MiniMap_Pressed");
            Assert.True(play.Active("Panel_MiniMapLarge") && play.Active("MiniMapLarge"));
            Assert.False(play.Active("BuiltinMiniMap_Canvas") || play.Active("FivePanels0") || play.Active("FivePanels4"));
            Camera map = play.Get("MiniMapLarge").GetComponent<Camera>();
            // The large map's mask starts with layers 14, 15 and 16 hidden. Hiding Player and
            // SourceDestStops while the other three toggles are on leaves only 13 and 17 hidden,
            // and all on gives -1, meaning every bit is set.
            Assert.Equal(~((1 << 14) | (1 << 15) | (1 << 16)), map.cullingMask);
            play.Do("Toggle_Player false", "Toggle_SourceDestStops false", "Toggle_BrokenBridges true", "Toggle_DeadEnds true", "Toggle_OtherStops true");
            Assert.Equal(~((1 << 13) | (1 << 17)), map.cullingMask);
            play.Do("Toggle_Player true", "Toggle_SourceDestStops true");
            Assert.Equal(-1, map.cullingMask);
            play.Do("Btn_MiniMap_Pressed");
            Assert.False(play.Active("Panel_MiniMapLarge"));
            Assert.True(play.Active("BuiltinMiniMap_Canvas") && play.Active("FivePanels2"));

            // With voice and pitch off and rate on, the spoken line carries volume 0.01, rate 0.99
            // and pitch 0.01. Dismissing popup 13 first lets the prompt come within 7 s.
            play.Do("Toggle_Voice false", "Toggle_Pitch false", "Toggle_Rate true", "Btn_PanelGameStartDisable_Pressed", "wait 7");
            Assert.Contains("Spoken: Look for the blue marks on the map. And go there to get a mission. (volume 0.01, rate 0.99, pitch 0.01)", play.Output);
        }
    }

    [Fact]
    public void G9_HeadlightsNeedLookTwo()
    {
        using (Play play = new Play())
        {
            play.Drive();
            // Without Train1Look 2 the lock shows, and the headlight button turns nothing on.
            Assert.True(play.Active("Btn_HeadLightsLock"));
            play.Do("Btn_HeadLight_Pressed");
            Assert.False(play.Active("HeadLights0"));
        }
    }

    [Fact]
    public void G10_RunningIntoTheDeadEndCrashesTheTrain()
    {
        using (Play play = new Play())
        {
            play.Drive();
            play.Do("ChangeSpeed 10", "ChangeDirection 1");
            // Throttle 10 with full steer leads along Path10 to the dead end; the crash must stop
            // the train and show a video ad.
            play.Until(() => play.Active("TrainExplosionGO"), 100);
            Assert.Equal("Path10", play.Train.pathContainer.name);
            Assert.Equal(0, play.Train.speed);
            Assert.Contains("Ad shown: Unity Ads video", play.Output);
            Assert.Equal((RigidbodyConstraints)126, play.Get("Train").GetComponent<Rigidbody>().constraints);
            // The crash panel is not up 1.4 s after the explosion; a throttle move then brings it
            // up within 0.2 s and freezes time.
            play.Wait(1.4f);
            Assert.False(play.Active("Panel_Crashed"));
            play.Do("ChangeSpeed 20", "wait 0.2");
            Assert.True(play.Active("Panel_Crashed"));
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(0, play.Train.speed);
        }
    }

    [Fact]
    public void G11_EnteringACityWelcomesTheTrainByName()
    {
        using (Play play = new Play())
        {
            play.Drive();
            play.Do("ChangeSpeed 30");
            // Driving at 30 from the start first reaches city 1, New York, with its popup, name
            // and spoken welcome; city 2 is Los Angeles.
            play.Until(() => play.Active("Panel_AllPopups12"));
            Assert.Equal(1, GameController.CurrentCityInt);
            Assert.Equal("New York", play.Text("AllPopupsChangeCityName"));
            Assert.Contains("Spoken: Welcome to New York", play.Output);
            play.Until(() => GameController.CurrentCityInt == 2);
            play.Wait(0.1f);
            Assert.Contains("Spoken: Welcome to Los Angeles", play.Output);
        }
    }

    [Theory]
    [InlineData(1, "Day2Skybox", "DaySkybox")]
    [InlineData(2, "Night2Skybox", "NightSkybox")]
    public void G12_RainComesAndGoesAndSwitchesTheSkyOnRoutesOneAndTwo(int route, string rain, string clear)
    {
        using (Play play = new Play())
        {
            // Routes are chosen through the menu, and each Location Next press moves one route on
            // from route 1.
            play.Do("Btn_TrainSelection_Pressed", "wait 3", "Btn_LevelSelection_Pressed", "wait 2");
            for (int i = 1; i < route; i++)
                play.Do("Btn_LocationNext_Pressed");
            // Rain is off 29.9 s into the drive and starts within 31 s more. Its sound then plays,
            // and every listed camera gets the route's rain skybox.
            play.Do("Btn_PlayGame_Pressed", "wait 29.9");
            Assert.False(play.Active("RainGO"));
            play.Until(() => play.Active("RainGO"), 31);
            Assert.True(play.Get("RainAS").GetComponent<AudioSource>().isPlaying);
            foreach (string camera in new[] { "MainCamera", "MiniMapLarge", "MainCameraPassengersAnimation", "GGMainCameraForTutorial", "GGMainCameraForTutorial2" })
                Assert.Equal(rain, play.Get(camera).GetComponent<Skybox>().material.name);
            // Rain lasts at least 29.9 s and ends within 31 s more, bringing back the clear
            // skybox; it returns within a further 61 s.
            play.Wait(29.9f);
            Assert.True(play.Active("RainGO"));
            play.Until(() => !play.Active("RainGO"), 31);
            Assert.Equal(clear, play.Get("MainCamera").GetComponent<Skybox>().material.name);
            play.Until(() => play.Active("RainGO"), 61);
        }
    }

    [Fact]
    public void G13_TheTutorialPicksUpAtEightDeliversAtSixThenPicksUpAtOneForNine()
    {
        using (Play play = new Play())
        {
            play.Drive();
            // The speed hand shows until the throttle moves. The brake hand shows once Along
            // passes 730 and goes away on the brake press.
            Assert.True(play.Active("TutorialHandSpeed"));
            play.Do("ChangeSpeed 10");
            Assert.False(play.Active("TutorialHandSpeed"));
            play.Until(() => play.Active("TutorialHandBreak"), 120);
            Assert.True(Play.Along(play.Get("Train").transform.position) > 730);
            play.Do("Btn_Break_Pressed");
            Assert.False(play.Active("TutorialHandBreak"));
            play.Until(() => play.Train.speed < 0.1f, 10);
            // Braking only after Along passes 755 counts as late and brings up the late-brake
            // panel within 2 s.
            play.Do("ChangeSpeed 4");
            play.Until(() => Play.Along(play.Get("Train").transform.position) > 755, 30);
            play.Do("Btn_Break_Pressed", "wait 2");
            Assert.True(play.Active("Panel_TutorialLateBreak"));
            play.Do("Btn_TutorialLateBreakDisable_Pressed");
            Assert.False(play.Active("Panel_TutorialLateBreak"));

            // Without FirstTimePlay set, the first pickup here is stop 8.
            play.StopAt(8);
            Assert.True(play.Active("Panel_DoorsAreOpenDialog"));
            // The cut began on arrival; its 6 s wait stood still while the dialog froze time.
            play.Do("Btn_OpenDoors_Pressed", "wait 5");
            // The cut camera replaces MainCamera between 5 s and 5.5 s after the doors open, with
            // a type 1 mission to stop 6. MainCamera is back 9 s later.
            Assert.False(play.Active("GGMainCameraForTutorial"));
            play.Wait(0.5f);
            Assert.True(play.Active("GGMainCameraForTutorial") && !play.Active("MainCamera"));
            Assert.True(play.Active("MissionPanels1"));
            Assert.Equal("TrainStopsMats2", play.Material("TrainStop06"));
            play.Wait(9);
            Assert.True(play.Active("MainCamera"));

            // Delivering at stop 6 sets FirstTimePlay to 1 and moves the next pickup to stop 1.
            // There the second cut comes within 5.5 s with a type 2 mission to stop 9.
            play.StopAt(6);
            Assert.Contains("Spoken: Drop the passengers to station number 6", play.Output);
            play.Until(() => play.Active("Btn_OK_PanelOpenDoorsOK"), 30);
            play.Do("Btn_OpenDoors_Pressed");
            Assert.Equal(1, PlayerPrefs.GetInt("FirstTimePlay"));
            Assert.Equal(1, play.Pickups()[0].Stop);

            play.StopAt(1);
            Assert.True(play.Active("Panel_DoorsAreOpenDialog"));
            play.Do("Btn_OpenDoors_Pressed", "wait 5.5");
            Assert.True(play.Active("GGMainCameraForTutorial2"));
            Assert.True(play.Active("MissionPanels2"));
            Assert.Equal("TrainStopsMats2", play.Material("TrainStop09"));
        }
    }

    [Fact]
    public void G14_ClosingTheDoorsOrLeavingWithThemOpenSwapsTheDoorButtonsBack()
    {
        using (Play play = new Play(1, null, "int FirstTimePlay 2"))
        {
            play.Drive();
            int pickup = play.Pickups()[0].Stop;
            play.StopAt(pickup);
            // The mission is type 1 to the next stop. Opening the doors swaps the buttons to
            // Close, and closing them swaps the buttons back.
            play.OpenDoors(Play.SeedFor(r => r.Next(1, 16) == pickup + 1 && Play.Type(r.Next(1, 9)) == 1));
            Assert.True(play.Active("Btn_CloseDoors") && !play.Active("Btn_OpenDoors"));
            play.Do("Btn_CloseDoors_Pressed");
            Assert.True(play.Active("Btn_OpenDoors") && !play.Active("Btn_CloseDoors"));
            play.StopAt(pickup + 1);
            play.Until(() => play.Active("Btn_OK_PanelOpenDoorsOK"), 30);
            // Opening the doors at the destination after the reward leaves Close showing. Driving
            // off at 20 with the doors open must print the warning and restore the Open button
            // once the train leaves the stop.
            play.Do("Btn_OpenDoors_Pressed");
            Assert.True(play.Active("Btn_CloseDoors"));
            Assert.DoesNotContain("Doors are still open.", play.Output);
            play.Do("ChangeSpeed 20");
            play.Until(() => !GameController.TrainStoppedOnStop, 30);
            Assert.Contains("Doors are still open.", play.Output);
            Assert.True(play.Active("Btn_OpenDoors") && !play.Active("Btn_CloseDoors"));
        }
    }
}
