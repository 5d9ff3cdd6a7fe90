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

    /// <summary>How far along the closed track a point lies, from (0,0) towards +x.</summary>
    public static float Along(Vector3 p)
    {
        if (p.z <= 0.01f)
            return p.x;
        if (p.x >= 499.99f)
            return 500 + p.z;
        if (p.z >= 299.99f)
            return 1300 - p.x;
        return 1600 - p.z;
    }

    /// <summary>
    /// Drives on round the track and brakes so that the train stands wholly inside the stop, creeping
    /// up to it when the first brake stops short. Ends with the doors dialog open when the stop is marked.
    /// </summary>
    public void StopAt(int stop)
    {
        Func<float> ahead = () => (stop * 100 - Along(Get("Train").transform.position) + 1600) % 1600;
        Func<bool> stopped = () => Train.speed < 0.1f || Time.timeScale == 0;
        Do("ChangeSpeed 30");
        Until(() => ahead() < 60, 200);
        Do("Btn_Break_Pressed");
        Until(stopped, 10);
        while (ahead() > 15 && ahead() < 800 && Time.timeScale > 0)
        {
            Do("ChangeSpeed 6");
            Until(() => ahead() < 5 || Time.timeScale == 0, 30);
            Do("Btn_Break_Pressed");
            Until(stopped, 10);
        }
        Wait(1);
    }

    /// <summary>
    /// A seed under which the draws fit: seeded just before the doors open, the first draws give the
    /// destination (1 to 15), the mission type (1 to 8, where 5 and 6 count as 1 and 7 and 8 as 2)
    /// and that type's limit (1 to 3).
    /// </summary>
    public static int SeedFor(Func<System.Random, bool> fits)
    {
        int seed = 0;
        while (!fits(new System.Random(seed)))
            seed++;
        return seed;
    }

    public static int Type(int draw)
    {
        return draw == 5 || draw == 6 ? 1 : draw == 7 || draw == 8 ? 2 : draw;
    }

    /// <summary>Opens the doors with the random draws seeded first.</summary>
    public void OpenDoors(int seed)
    {
        UnityEngine.Random.InitState(seed);
        Do("Btn_OpenDoors_Pressed");
    }

    /// <summary>Ends the launch; a script that threw (the engine prints it and goes on) fails the test.</summary>
    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(PrefsPath);
        Assert.DoesNotContain("Exception:", Output);
    }
}
