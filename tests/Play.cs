using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One launch of the game through the start (Program), with its own preferences file and its
/// printed output captured.
/// </summary>
public sealed class Play : IDisposable
{
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();
    public readonly string PrefsPath;

    /// <summary>Launches the game; "prefs" lines ("int Key 5") are the saved progress it starts from.</summary>
    public Play(int seed = 1, string prefsPath = null, params string[] prefs)
    {
        PrefsPath = prefsPath ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        if (prefs.Length > 0)
            File.WriteAllLines(PrefsPath, prefs.Select(p => string.Join("\t", p.Split(' ', 3))));
        Console.SetOut(output);
        // A launch starts with the scripts' static fields at their first values.
        GameController.GAME_State = "INIT";
        GameController.CurrentCityInt = 1;
        GameController.TrainStoppedOnStop = false;
        EnteringNewCity.ThisCity = 0;
        EnteringNewCity.CityChange = false;
        MainMenu.LocationInt = 0;
        Program.Boot(PrefsPath, seed);
    }

    public string Output { get { return output.ToString(); } }

    public void Do(params string[] lines)
    {
        foreach (string line in lines)
            Program.Execute(line);
    }

    public void Wait(float seconds)
    {
        EngineLoop.Run(seconds);
    }

    /// <summary>Runs frames until the condition holds; fails after the given game seconds.</summary>
    public void Until(Func<bool> condition, float seconds = 120)
    {
        for (int i = 0; !condition(); i++)
        {
            Assert.True(i * EngineLoop.FrameTime < seconds, "condition not reached in " + seconds + " s");
            EngineLoop.Frame();
        }
    }

    public GameObject Get(string name)
    {
        return EngineLoop.Find(name) ?? throw new ArgumentException("no object " + name);
    }

    public bool Active(string name)
    {
        return Get(name).activeSelf;
    }

    public string Text(string name)
    {
        return Get(name).GetComponent<Text>().text;
    }

    public string Material(string name)
    {
        return Get(name).GetComponent<Renderer>().material?.name;
    }

    /// <summary>From the menu: train selection, the given train, route selection, play.</summary>
    public void Drive(int train = 1)
    {
        Do("Btn_TrainSelection_Pressed", "wait 3");
        for (int i = 1; i < train; i++)
            Do("Btn_NextTrain_Pressed");
        Do("Btn_LevelSelection_Pressed", "wait 2", "Btn_PlayGame_Pressed");
        Assert.Equal("Driving", EngineLoop.SceneName);
        Wait(0.5f);
    }

    public splineMove Train { get { return Get("Train").GetComponent<splineMove>(); } }

    /// <summary>The three marked pickups as the round's log line names them: stop and waiting count.</summary>
    public (int Stop, int Count)[] Pickups()
    {
        Match m = Regex.Matches(Output, @"Stops: (\d+)\((\d)\), (\d+)\((\d)\), (\d+)\((\d)\)").Last();
        return Enumerable.Range(0, 3).Select(i => (int.Parse(m.Groups[1 + 2 * i].Value), int.Parse(m.Groups[2 + 2 * i].Value))).ToArray();
    }

    /// <summary>Drives at the given speed and brakes so that the train stands still inside the stop.</summary>
    public void StopAt(int stop, float speed = 10)
    {
        Do("ChangeSpeed " + speed);
        Vector3 target = Get("TrainStop" + stop.ToString("00")).transform.position;
        Until(() => Vector3.Distance(Get("Train").transform.position, target) < speed * 0.8f + 2);
        Do("Btn_Break_Pressed");
        Until(() => Train.speed < 1, 10);
        Wait(1);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(PrefsPath);
    }
}
