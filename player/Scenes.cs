/*
 * Builds the game's scenes in code when the engine loop loads them: Register puts the menu at
 * build index 0 and driving at 1, and each builder creates its scripts and passes them to Fill.
 * Fill reads a script's own public fields by reflection and gives each null one a value from Make,
 * sized by Lengths for arrays and made active or hidden by Hidden and FirstShown; Make(string,
 * string) picks components by field name. Fields set before Fill keep their values, so builders
 * assign shared references first, then call Fill, and only then use the filled fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the game's two scenes in code, the plainest way: for each public field of a scene's
/// scripts an object named after the field (array elements with their index), carrying the
/// components that the scripts look up on it. Materials, sprites and animator controllers are
/// blank placeholders with names.
/// </summary>
public static class Scenes
{
    /// <summary>Array lengths, as far as the scripts index them.</summary>
    private static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
    {
        { "T1RPanel1Img", 3 }, { "T1RPanel2Img", 3 }, { "T1RPanel3Img", 3 },
        { "T2RPanel1Img", 3 }, { "T2RPanel2Img", 3 }, { "T2RPanel3Img", 3 },
        { "T3RPanel1Img", 3 }, { "T3RPanel2Img", 3 }, { "T3RPanel3Img", 3 },
        { "T1RPanel3ImgColorPanels", 2 }, { "T2RPanel3ImgColorPanels", 2 }, { "T3RPanel3ImgColorPanels", 2 },
        { "Train1Mats", 3 }, { "Train2Mats", 6 }, { "Train3Mats", 3 }, { "TrainsOnWhichMatsAreToBeApplied", 3 },
        { "LocationImg", 3 }, { "Btn_Sound", 2 }, { "Btn_Music", 2 }, { "Btns_TrainSelection", 2 },
        { "Btns_EngineSelection", 2 }, { "Btns_AccuracySelection", 2 }, { "Btns_LookSelection", 2 },
        { "Btns_LocationSelection", 3 }, { "PS", 2 },
        { "TrainModels", 3 }, { "HeadLights", 3 }, { "Btn_HeadLightsSprite", 2 }, { "Btn_InfoPanelSprite", 2 },
        { "InfoPanelMissions", 5 }, { "FivePanels", 5 }, { "MissionPanels", 5 }, { "Panel_AllPopups", 15 },
        { "pathName", 70 }, { "TrainStops", 16 }, { "TrainStops2D", 16 }, { "TrainStopsPassengersNumber", 16 },
        { "TrainStopsPassengers", 16 }, { "TrainStops_BuiltinMiniMap", 16 }, { "TrainStops_BuiltinMiniMap2", 16 },
        { "TrainStopsMats", 3 }, { "TrainStopsMats2D", 3 }, { "TrainStopsPassengersNumberMats", 6 },
        { "TrainStopsAnimations2D", 2 }, { "CityNamesTxt", 5 }, { "BillBoardsCityName1Txt", 1 },
        { "BillBoardsCityName2Txt", 1 }, { "BillBoardsCityName3Txt", 1 }, { "BillBoardsCityName4Txt", 1 },
        { "BillBoardsCityName5Txt", 1 }
    };

    /// <summary>Objects that the scene starts with hidden, beside every "Panel_" one.</summary>
    private static readonly string[] Hidden =
    {
        "Train1", "Train2", "Train3", "RPanel1", "RPanel2", "RPanel3", "T1RPanel1Img", "T1RPanel2Img", "T1RPanel3Img",
        "T2RPanel1Img", "T2RPanel2Img", "T2RPanel3Img", "T3RPanel1Img", "T3RPanel2Img", "T3RPanel3Img",
        "T1RPanel3ImgColorPanels", "T2RPanel3ImgColorPanels", "T3RPanel3ImgColorPanels", "Btn_BuyTrain",
        "Btn_BuyModification", "RPanelFULLCover", "RPanelColorCover", "AllLocationsCover", "LocationImg", "QuitPanel",
        "Btn_TrainSelection", "LocationPlayBackBtnsCover", "MMQuitYesBlackFadeIn", "TrainSelectionCam",
        "MissionPanels", "InfoPanelMissions", "TrainModels", "TrainExplosionGO", "HeadLights", "Btn_CloseDoors",
        "TutorialHandSpeed", "TutorialHandBreak", "RainGO", "Btn_OK_PanelOpenDoorsOK", "TrainStopsPassengersNumber",
        "GGMainCameraForTutorial", "GGMainCameraForTutorial2", "MainCameraPassengersAnimation", "MiniMapLarge",
        "DriverReputationNumberPopupBG"
    };

    /// <summary>Hidden arrays whose element 0 shows from the start.</summary>
    private static readonly string[] FirstShown = { "LocationImg", "MissionPanels", "InfoPanelMissions" };

    public static void Register()
    {
        // Registration order fixes the build indices; the launch loads index 0, so MainMenu must
        // stay first.
        EngineLoop.RegisterScene("MainMenu", BuildMainMenu);
        EngineLoop.RegisterScene("Driving", BuildDriving);
    }

    private static void BuildMainMenu()
    {
        new GameObject("GoogleMobileAds").AddComponent<GoogleMobileAdsDemoScript>();
        // Fill has to come first, because MainMenuBgMusicAS is null until Fill creates it.
        MainMenu menu = Fill(new GameObject("MainMenu").AddComponent<MainMenu>());
        menu.MainMenuBgMusicAS.Play();

        Credits_SampleScript credits = new GameObject("Credits").AddComponent<Credits_SampleScript>();
        // These fields are set before Fill, which therefore leaves them alone. Prefab takes the
        // button and the panel out of the scene objects, so Find and the show command do not see
        // them and Instantiate works from copies.
        credits.Btn_Credits = EngineLoop.Prefab(Make("Btn_Credits"));
        GameObject panel = Make("Panel_Credits");
        // Parenting has to happen before Prefab: Prefab walks the children, so the close button
        // leaves the scene together with its panel.
        Make("Btn_CloseCredits").transform.parent = panel.transform;
        credits.Panel_Credits = EngineLoop.Prefab(panel);
        Fill(credits);
    }

    /// <summary>
    /// The train stands on a closed track, the rectangle (0,0)-(500,0)-(500,300)-(0,300), named
    /// "Path3". Stop N lies N × 100 units along it, city zones between the stops, the tutorial
    /// colliders before stop 8, and at (450,0) a junction whose waypoint calls Event2: steering
    /// right there takes the branch "Path10" to a dead end.
    /// </summary>
    private static void BuildDriving()
    {
        new GameObject("GoogleMobileAds").AddComponent<GoogleMobileAdsDemoScript>();
        GameObject train = new GameObject("Train");
        GameController game = train.AddComponent<GameController>();
        // Set before Fill so that Fill keeps it; because it sits on the train object, it moves the
        // train itself.
        game.moveRef = train.AddComponent<splineMove>();
        train.AddComponent<BoxCollider>().size = new Vector3(10, 4, 10);
        // The Rigidbody lets the train's box take part in trigger checks with the stop, city and
        // dead-end boxes, which get no Rigidbody from Box.
        train.AddComponent<Rigidbody>();
        Fill(game);
        // MainCamera exists only after Fill; parenting it to the train makes it follow the train.
        game.MainCamera.transform.parent = train.transform;
        game.BGMusicAS.Play();

        // This must follow Fill, which creates SliderV and SliderH.
        SliderWiring(game);
        // The reward dialog's OK button closes it; Open doors then pays.
        game.Btn_OK_PanelOpenDoorsOK.transform.parent = game.Panel_DoorsAreOpenDialog2.transform;
        game.Btn_OK_PanelOpenDoorsOK.GetComponent<Button>().onClick.AddListener(() => game.Panel_DoorsAreOpenDialog2.SetActive(false));

        // Waypoint (450,0,0) splits the first side so that the junction can carry an event; the
        // corners match AlongLoop's 1600-unit perimeter. The train starts at the origin, reaches
        // waypoint 0 at once, and events[0] is null.
        PathManager loop = Path("Path3", true, new Vector3(0, 0, 0), new Vector3(450, 0, 0), new Vector3(500, 0, 0), new Vector3(500, 0, 300), new Vector3(0, 0, 300));
        // Index 1 is the (450,0,0) waypoint, so Event2 runs on each lap when the train reaches it.
        loop.events = new Action[] { null, game.Event2 };
        // This is an open path, so movement stops at its last waypoint, where the DeadEnd box
        // lies.
        Path("Path10", false, new Vector3(450, 0, -60), new Vector3(450, 0, -120));
        game.moveRef.pathContainer = loop;
        Box(new GameObject("DeadEnd"), new Vector3(450, 0, -120), 20).tag = "DeadEnd";

        // Stop 0 gets no collider. Example: stop 5 at 500 lands on the corner (500,0,0), and stop
        // 15 at 1500 lands at (0,0,100).
        for (int i = 1; i < 16; i++)
        {
            GameObject stop = game.TrainStops[i];
            Box(stop, AlongLoop(i * 100), 50).tag = "TrainStops";
        }
        for (int i = 1; i < 6; i++)
        {
            // Example: city 1 at 250 is (250,0,0), between stops 2 and 3; city 5 at 1450 is
            // (0,0,150).
            GameObject city = Box(new GameObject("City" + i), AlongLoop(i * 300 - 50), 20);
            city.AddComponent<EnteringNewCity>().Train = train;
        }
        // The distances 740 and 760 give (500,0,240) and (500,0,260), both before stop 8 at
        // (500,0,300).
        Box(new GameObject("ColliderForTutorialBrk1"), AlongLoop(740), 10).tag = "ColliderForTutorialBrk1";
        Box(new GameObject("ColliderForTutorialBrk2"), AlongLoop(760), 26).tag = "ColliderForTutorialBrk2";
    }

    private static void SliderWiring(GameController game)
    {
        Slider throttle = game.SliderV.GetComponent<Slider>();
        // Through these listeners, Program's FindSliderFor finds the sliders, so a ChangeSpeed or
        // ChangeDirection command moves the slider rather than calling the method directly.
        throttle.onValueChanged.AddListener(game.ChangeSpeed);
        Slider steering = game.SliderH.GetComponent<Slider>();
        // A minimum of -1 lets the steering value go negative as well as positive.
        steering.minValue = -1;
        steering.onValueChanged.AddListener(game.ChangeDirection);
    }

    /// <summary>The point that lies that far along the closed track, starting at (0,0) towards +x.</summary>
    public static Vector3 AlongLoop(float distance)
    {
        // 1600 is the perimeter, 2 × (500 + 300). Example: 1000 falls in the third branch and
        // gives (300,0,300). A negative distance stays negative after % and lands in the first
        // branch.
        distance %= 1600;
        if (distance < 500)
            return new Vector3(distance, 0, 0);
        if (distance < 800)
            return new Vector3(500, 0, distance - 500);
        if (distance < 1300)
            return new Vector3(1300 - distance, 0, 300);
        return new Vector3(0, 0, 1600 - distance);
    }

    private static PathManager Path(string name, bool closed, params Vector3[] waypoints)
    {
        PathManager path = new GameObject(name).AddComponent<PathManager>();
        path.closed = closed;
        path.waypoints = waypoints;
        // The path is registered by name so that scripts can look it up; building a path with the
        // same name again replaces the entry.
        WaypointManager.Paths[name] = path;
        return path;
    }

    private static GameObject Box(GameObject go, Vector3 position, float size)
    {
        go.transform.position = position;
        // The footprint is size by size and the height is always 10, centred on the position; no
        // Rigidbody is added.
        go.AddComponent<BoxCollider>().size = new Vector3(size, 10, size);
        return go;
    }

    /// <summary>Gives each public field of the script that is still empty its object, array or placeholder.</summary>
    private static T Fill<T>(T script) where T : MonoBehaviour
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            // Value-type fields are never null, so they are never filled; reference fields that
            // are already set are kept.
            if (field.GetValue(script) != null)
                continue;
            Type type = field.FieldType;
            if (type.IsArray)
            {
                // Every array field needs an entry in Lengths, or this lookup throws
                // KeyNotFoundException.
                Array items = Array.CreateInstance(type.GetElementType(), Lengths[field.Name]);
                for (int i = 0; i < items.Length; i++)
                    items.SetValue(Make(type.GetElementType(), field.Name, i), i);
                field.SetValue(script, items);
            }
            else
                field.SetValue(script, Make(type, field.Name, -1));
        }
        return script;
    }

    private static object Make(Type type, string field, int index)
    {
        // Example: element 7 of TrainStops is named "TrainStop07", element 3 of Panel_AllPopups is
        // named "Panel_AllPopups3", and a single field takes just its own name.
        string name = index < 0 ? field : field == "TrainStops" ? "TrainStop" + index.ToString("00") : field + index;
        // Element i of pathName becomes "Path" + i, so pathName[3] and pathName[10] name the two
        // paths that BuildDriving builds.
        if (type == typeof(string))
            return "Path" + index;
        if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
        {
            // Materials, sprites and controllers are created here, so each of those types needs a
            // parameterless constructor.
            Object asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        GameObject go = Make(name, field);
        // Example: LocationImg0 starts active and LocationImg1 starts hidden; every element of
        // Panel_AllPopups starts hidden.
        go.SetActive(!((field.StartsWith("Panel_") || Hidden.Contains(field)) && !(index == 0 && FirstShown.Contains(field))));
        if (field == "TrainsOnWhichMatsAreToBeApplied")
            go.GetComponent<Renderer>().materials = new Material[new[] { 2, 14, 1 }[index]];
        // A component field gets a new component of the field's type on the named object, added
        // after Make's own components.
        return type == typeof(GameObject) ? go : go.AddComponent(type);
    }

    /// <summary>An object with the components that the scripts look up on the field of that name.</summary>
    private static GameObject Make(string name, string field = null)
    {
        GameObject go = new GameObject(name);
        // Direct calls such as Make("Btn_Credits") pass only a name, which then selects the
        // components. Because the field is tested and not the name, every array element gets the
        // same components.
        field = field ?? name;
        // This prefix test catches both Btn_ and Btns_ fields.
        if (field.StartsWith("Btn"))
            go.AddComponent<Button>();
        switch (field)
        {
            case "TrainsOnWhichMatsAreToBeApplied":
            case "TrainStops":
            case "TrainStopsPassengersNumber":
                go.AddComponent<Renderer>();
                break;
            case "TrainStops2D":
                go.AddComponent<Renderer>();
                go.AddComponent<Animator>();
                break;
            case "TrainStops_BuiltinMiniMap":
            case "TrainStops_BuiltinMiniMap2":
                go.AddComponent<bl_MiniMapItem>();
                break;
            case "TrainSelectionCam":
                go.AddComponent<Camera>();
                go.AddComponent<Animator>();
                break;
            case "MainCamera":
            case "MiniMapLarge":
            case "MainCameraPassengersAnimation":
            case "GGMainCameraForTutorial":
            case "GGMainCameraForTutorial2":
                go.AddComponent<Camera>();
                go.AddComponent<Skybox>();
                break;
            case "SliderV":
            case "SliderH":
                go.AddComponent<Slider>();
                break;
            case "SliderHRotatingImg":
                go.AddComponent<RectTransform>();
                break;
            case "DriverReputationImg":
            case "DriverReputation2Img":
            case "DriverReputation3Img":
            case "Btn_HeadLights":
            case "Btn_InfoPanel":
                go.AddComponent<Image>();
                break;
        }
        return go;
    }
}
