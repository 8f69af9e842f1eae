using System.IO;
using System.Linq;
using UnityEngine;

// The engine's state is static, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and empty saved settings of its own, and plays
/// the engine's part as the example does.</summary>
public abstract class Play
{
    protected const float Step = 1f / 30;

    protected Play()
    {
        Engine.Reset();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "assembly-csharp-tests", "prefs.json");
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
    }

    protected static void Frames(int count = 1) => Engine.Frames(count, Step);

    protected static void Click(GameObject button)
    {
        button.SendMessage("OnMouseDown");
        button.SendMessage("OnMouseUp");
    }

    /// <summary>A touch on the GUI texture's middle for one frame.</summary>
    protected static void Touch(GameObject button, TouchPhase phase = TouchPhase.Began, float dx = 0, float dy = 0)
    {
        Rect r = button.GetComponent<GUITexture>().pixelInset;
        Input.touches = new[] { new UnityEngine.Touch { fingerId = 0, phase = phase, position = new Vector2(r.x + r.width / 2, r.y + r.height / 2), deltaPosition = new Vector2(dx, dy) } };
        Frames();
    }

    /// <summary>Finger 0, slid off what it touched, lifts at the screen's corner, outside every
    /// button and the wheel's half.</summary>
    protected static void LiftOutside()
    {
        Input.touches = new[] { new UnityEngine.Touch { fingerId = 0, phase = TouchPhase.Ended, position = new Vector2(-1, -1) } };
        Frames();
    }

    protected static Scenes.Garage Garage()
    {
        Scenes.Garage garage = Scenes.BuildGarage();
        Frames();
        return garage;
    }

    /// <summary>The race, entered from the garage, which saves the cars' colours.</summary>
    protected static Scenes.Race Race()
    {
        Garage();
        Engine.Reset();
        Scenes.Race race = Scenes.BuildRace();
        Frames(3);
        return race;
    }

    protected static AndroidCall[] Calls(string method) => AndroidBridge.calls.Where(c => c.method == method).ToArray();

    protected static Collider Hit(string tag) => Scenes.Trigger(tag).GetComponent<Collider>();
}
