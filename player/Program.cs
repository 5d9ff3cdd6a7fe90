using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the Unity player's part. It builds the scenes, opens the menu and takes one
/// command a line on standard input until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "playerprefs.txt";
        int? seed = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs")
                prefs = args[i + 1];
            else if (args[i] == "--seed")
                seed = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
        }
        Boot(prefs, seed);
        string line;
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            Execute(line);
        }
        // Quitting writes the preferences, as Unity does.
        PlayerPrefs.Save();
        return 0;
    }

    /// <summary>Starts the game as a launch does: fresh engine, preferences read from the file, the menu's first frame.</summary>
    public static void Boot(string prefsPath, int? seed)
    {
        EngineLoop.Reset();
        if (seed != null)
            UnityEngine.Random.InitState(seed.Value);
        PlayerPrefs.FilePath = prefsPath;
        Scenes.Register();
        SceneManager.LoadScene(0);
        EngineLoop.Frame();
    }

    /// <summary>Runs one command line; see README.md.</summary>
    public static void Execute(string line)
    {
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string command = words[0], value = words.Length > 1 ? words[1] : null;
        try
        {
            Dispatch(command, value, line);
        }
        catch (Exception e)
        {
            // As in Unity, a script that throws is reported and the game goes on.
            Exception cause = (e as TargetInvocationException)?.InnerException ?? e;
            Console.WriteLine("Exception: " + cause.GetType().Name + ": " + cause.Message);
        }
        EngineLoop.ApplyPendingLoad();
    }

    private static void Dispatch(string command, string value, string line)
    {
        if (command == "wait" && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            EngineLoop.Run(seconds);
        else if (command == "key" && Enum.TryParse(value, out KeyCode key))
        {
            EngineLoop.HoldKey(key);
            EngineLoop.Frame();
        }
        else if (command == "show" && EngineLoop.Find(value ?? "") != null)
            Show(EngineLoop.Find(value));
        else if (command == "prefs")
            foreach (var pref in PlayerPrefs.All())
                Console.WriteLine(pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
        else if (value == null && EngineLoop.Find(command)?.GetComponent<Button>() != null)
            Press(EngineLoop.Find(command));
        else if (!Call(command, value))
            Console.WriteLine("Unknown command or object: " + line.Trim());
    }

    /// <summary>
    /// Calls the public method of that name on the loaded scene's scripts, as its button, slider or
    /// toggle would: a method that a slider calls is reached by moving that slider to the value.
    /// </summary>
    private static bool Call(string name, string value)
    {
        foreach (MonoBehaviour script in EngineLoop.Scripts())
        {
            MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            ParameterInfo[] parameters = method?.GetParameters();
            if (method == null || parameters.Length != (value == null ? 0 : 1))
                continue;
            object[] arguments = new object[parameters.Length];
            if (value != null)
            {
                try
                {
                    arguments[0] = Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    return false;
                }
            }
            Slider slider = FindSliderFor(name);
            if (slider != null)
                slider.value = Convert.ToSingle(arguments[0]);
            else
                method.Invoke(script, arguments);
            return true;
        }
        return false;
    }

    /// <summary>Taps the button of that scene object, when it is on screen and interactable.</summary>
    private static void Press(GameObject go)
    {
        Button button = go.GetComponent<Button>();
        if (go.activeInHierarchy && button.interactable)
            button.onClick.Invoke();
        else
            Console.WriteLine("Not on screen to press: " + go.name);
    }

    private static Slider FindSliderFor(string methodName)
    {
        return EngineLoop.SceneObjects.Select(go => go.GetComponent<Slider>())
            .FirstOrDefault(s => s != null && s.onValueChanged.Calls(methodName));
    }

    /// <summary>Prints whether the object is active, where it is, its rotation, tag and layer, and each component's state.</summary>
    private static void Show(GameObject go)
    {
        Console.WriteLine(go.name + ": " + (go.activeSelf ? "active" : "inactive") + ", position " + go.transform.position +
            ", rotation " + go.transform.localRotation + ", tag " + go.tag + ", layer " + go.layer);
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
            Console.WriteLine("  " + c.GetType().Name + ": " + c);
    }
}
