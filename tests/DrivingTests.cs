using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The driving scene's jobs, G1 to G14 in shared/JOBS.md, run through the start.</summary>
public class DrivingTests
{
    private static int Count(string text, string part)
    {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    [Fact]
    public void G1_ARoundShowsTheTrainSetsItsTopSpeedAndMarksThreePickups()
    {
        using (Play play = new Play(1, null, "int Train2 1", "int Train2Engine 3"))
        {
            play.Drive(2);
            Assert.True(play.Active("TrainModels1") && !play.Active("TrainModels0"));
            Assert.Equal(65, play.Get("SliderV").GetComponent<Slider>().maxValue);
            var pickups = play.Pickups();
            Assert.InRange(pickups[0].Stop, 1, 5);
            Assert.Equal(8, pickups[1].Stop);
            Assert.InRange(pickups[2].Stop, 11, 15);
            foreach (var (stop, count) in pickups)
            {
                Assert.Equal("TrainStopsMats1", play.Material("TrainStop" + stop.ToString("00")));
                Assert.Equal(17, play.Get("TrainStops2D" + stop).layer);
                Assert.True(play.Active("TrainStopsPassengersNumber" + stop));
                Assert.Equal("TrainStopsPassengersNumberMats" + count, play.Material("TrainStopsPassengersNumber" + stop));
            }
            Assert.Equal("New York", play.Get("CityNamesTxt0").GetComponent<TextMesh>().text);
            Assert.Equal("Phoenix", play.Get("BillBoardsCityName5Txt0").GetComponent<TextMesh>().text);
            Assert.Equal("(0, 300, -175)", play.Get("MainCamera").transform.localPosition.ToString());
            Assert.False(play.Active("Panel_AllPopups13"));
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
            Assert.Equal(0, play.Train.speed);
            play.Wait(0.1f);
            // The slider stops at train 1's top speed, 30: the first step is 30 / 50.
            Assert.Equal(0.6f, play.Train.speed);
            play.Until(() => play.Get("Train").transform.position.x > 140);
            Assert.Equal(play.Train.speed.ToString(), play.Text("SpeedTxt"));
            Assert.False(play.Active("Panel_AllPopups13"));
            play.Do("Btn_Break_Pressed");
            play.Until(() => play.Train.speed < 0.1f, 10);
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
            Assert.Equal(before, Count(play.Output, "Spoken: Look for the blue"));
            play.Until(() => play.Active("Panel_AllPopups0"), 2);
            play.Wait(0.1f);
            Assert.Equal(before + 1, Count(play.Output, "Spoken: Look for the blue"));
            play.Wait(7);
            Assert.Equal(before + 2, Count(play.Output, "Spoken: Look for the blue"));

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
}
