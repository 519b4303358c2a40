// The host's part: builds the scenes from the scripts, wired as the Inspector would, and plays an input script.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        // Stops once a command has quit the application, or when standard input ends and ReadLine
        // returns null.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>
    /// Sets the scene builder before the first load, because Engine.Load calls it to refill the
    /// object list it has just cleared. The tests call this too, to get a fresh climb scene.
    /// </summary>
    public static void Start()
    {
        Engine.build = Build;
        Engine.Load("Climb");
    }

    public static void Command(string line)
    {
        // Text after a '#' is a remark. A blank or remark-only line returns before any frame runs
        // and prints no state.
        string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "click")
        {
            // Any word other than continue is taken as the quit button.
            bool next = words[1] == "continue";
            // A click on a hidden button only prints a notice, and no frame runs.
            if (!Shown(next ? "Continue" : "Quit"))
            {
                Console.WriteLine("The " + words[1] + " button is not shown");
            }
            else if (next)
            {
                Get<DialogueManager>("Dialogue").NextSentence();
            }
            else
            {
                Get<QuitButton>("Quit").Quit();
            }
        }
        else
        {
            // Each remaining word is a name=value axis. The dictionary is replaced, so an axis
            // left out of the next command drops to 0: "30 Horizontal=1" then "1" holds Horizontal
            // for 30 frames and then releases it. A name given twice in one command throws.
            Input.axes = words.Skip(1).Select(w => w.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1]));
            // The pointer comes from the MouseX and MouseY axes, which are 0 when absent.
            Input.mousePosition = new Vector3(Input.GetAxis("MouseX"), Input.GetAxis("MouseY"), 0);
            // The leading number is the frame count, and the loop stops early once a frame has
            // quit the application.
            for (int i = 0; i < int.Parse(words[0]) && !Application.hasQuit; i++)
            {
                Engine.Frame();
            }
        }
        Console.WriteLine(State());
    }

    /// <summary>
    /// Searches every object of the current scene by name, active or not, and takes the first
    /// match. A missing object or component yields null.
    /// </summary>
    public static T Get<T>(string name) where T : Component => Engine.objects.Find(o => o.name == name)?.GetComponent<T>();

    /// <summary>
    /// Comparing with true turns a missing object into false instead of an error.
    /// </summary>
    public static bool Shown(string name) => Get<Transform>(name)?.gameObject.activeInHierarchy == true;

    static string State()
    {
        // The time is the engine's running clock, which loading a scene does not reset.
        string state = $"t={Time.time:F2} {Engine.scene}:";
        // The carrier scene holds only the carrier and the terminator, so none of the climb
        // objects read below exist there.
        if (Engine.scene == "Carrier")
        {
            return state + " carrier animation playing " + Get<Animation>("Carrier").isPlaying;
        }
        Launcher climber = Get<Launcher>("Climber");
        Rigidbody2D body = climber.GetComponent<Rigidbody2D>();
        LaunchSlider meter = Get<LaunchSlider>("Launch Slider");
        state += $" climber at {climber.transform.position} velocity {body.velocity} spin {body.angularVelocity:F1} launching {climber.launching} grabbing {climber.grabbing} walking {climber.walking}";
        foreach (string arm in new[] { "Left Arm", "Right Arm" })
        {
            SpriteRenderer look = Get<SpriteRenderer>(arm);
            // Any arm color that is not exactly green is reported as white.
            state += $" | {arm}: touching {Get<Grabber>(arm).collidingWithWall} grabbing {Get<Grabber>(arm).grabbing} {look.sprite?.name} {(look.color == Color.green ? "green" : "white")}";
        }
        return state + $" | meter {meter.GetComponent<Slider>().value:F2} shown {Shown("Launch Slider")} sweet spot {meter.maxHitValue:F2} aim {meter.transform.eulerAngles.z:F1}"
            + $" | {(Shown("vcam1") ? "vcam1" : "vcam2")} camera at {Camera.main.transform.position} | text \"{Get<TextMeshProUGUI>("Text").text}\" continue {Shown("Continue")}"
            + $" menu {Shown("Menu")} | draggable at {Get<Transform>("Draggable").position}";
    }

    /// <summary>
    /// Engine.Load calls this with the scene name, and any name other than Carrier builds the climb
    /// scene.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "Carrier")
        {
            GameObject carrier = Make("Carrier");
            carrier.AddComponent<Animation>();
            Make("Demo Terminator").AddComponent<DemoTerminator>();
            // TurnAndLeave is called at build time, before any frame, while the Animation and the
            // Demo Terminator already exist.
            carrier.AddComponent<Carrier>().TurnAndLeave();
            return;
        }
        GameObject camera = Make("Main Camera");
        // The camera sits at z -10, and ScreenToWorldPoint adds the camera position, so dragged
        // points carry that z.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        FollowPlayer follow = camera.AddComponent<FollowPlayer>();
        GameObject climber = Make("Climber", 0, 2);
        climber.AddComponent<Rigidbody2D>();
        climber.AddComponent<Collider2D>();
        Launcher launcher = climber.AddComponent<Launcher>();
        Grabber[] hands = new Grabber[2];
        for (int i = 0; i < 2; i++)
        {
            // Index 0 is the left arm at local x -0.5 and index 1 the right arm at 0.5. As
            // children of the climber, they move and turn with it.
            GameObject arm = Make(i == 0 ? "Left Arm" : "Right Arm", i - 0.5f, 0.5f, climber);
            arm.AddComponent<Rigidbody2D>();
            arm.AddComponent<SpriteRenderer>();
            hands[i] = arm.AddComponent<Grabber>();
            // Each arm's hand sits 0.5 units and its grab target 1 unit above the arm, in the
            // arm's local space.
            Wire(hands[i], "jumper", launcher, "hand", Make("Hand", 0, 0.5f, arm), "grabTarget", Make("Grab Target", 0, 1, arm), "defaultPos", new Vector2(0, 0.5f),
                "ArmClosed", new Sprite { name = "ArmClosed" }, "ArmOpen", new Sprite { name = "ArmOpen" });
        }
        // At (0, 12) with size 10 by 4, the wall spans x -5 to 5 and y 10 to 14. A raycast reaches
        // it only when bit 10 of the layer mask is set.
        GameObject wall = Make("Wall", 0, 12);
        wall.layer = 10;
        wall.AddComponent<Collider2D>().size = new Vector2(10, 4);
        GameObject meter = Make("Launch Slider");
        meter.AddComponent<Slider>();
        LaunchSlider launchSlider = meter.AddComponent<LaunchSlider>();
        Wire(launchSlider, "player", climber, "maxSpot", Make("Max Spot", 0, 0, meter), "rotateSpeed", 30f);
        // hand is the left arm and hand1 the right. CamMinX and CamMaxX bound x at -3 and 3.
        Wire(launcher, "launchSlider", launchSlider, "hand", hands[0], "hand1", hands[1], "vcam1", Make("vcam1"), "vcam2", Make("vcam2"), "CamMinX", -3f, "CamMaxX", 3f);
        Wire(follow, "player", launcher);
        GameObject canvas = Make("Text Canvas");
        GameObject next = Make("Continue", 0, 0, canvas);
        // Continue starts hidden, and a click on it is refused until it is shown.
        next.SetActive(false);
        GameObject dialogue = Make("Dialogue");
        Wire(dialogue.AddComponent<DialogueManager>(), "DisplayText", Make("Text", 0, 0, canvas).AddComponent<TextMeshProUGUI>(),
            "sentences", new[] { "Hello, climber.", "The carrier waits." }, "continueButton", next, "TextCanvas", canvas);
        dialogue.AddComponent<SceneLoader>();
        // The 4 by 1 trigger at (0, 6) overlaps the 1 by 1 climber while their centres are less
        // than 2.5 apart in x and less than 1 apart in y. A climber at y 6 enters it and one at y
        // 2 does not.
        Collider2D trigger = Make("Dialogue Trigger", 0, 6).AddComponent<Collider2D>();
        trigger.size = new Vector2(4, 1);
        trigger.isTrigger = true;
        trigger.gameObject.AddComponent<EventTrigger>();
        GameObject menu = Make("Menu");
        Make("Quit", 0, 0, menu).AddComponent<QuitButton>();
        // Hiding the menu also hides its Quit child, because activeInHierarchy follows the parent.
        menu.SetActive(false);
        Wire(Make("UI").AddComponent<UIManager>(), "Menu", menu);
        // While the camera stays at the origin, a press at screen (700, 300) hits this default 1
        // by 1 collider at (3, 0).
        GameObject draggable = Make("Draggable", 3, 0);
        draggable.AddComponent<Collider2D>();
        draggable.AddComponent<GoToMouseOnDrag>();
    }

    /// <summary>
    /// x and y are relative to the parent when one is given, and world coordinates otherwise.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        // The parent is set first so that the local position is taken relative to it.
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector2(x, y);
        return o;
    }

    /// <summary>
    /// Takes name, value pairs and sets public or private instance fields by reflection. A name
    /// with no such field makes GetField return null and throws, and a value of the wrong type
    /// makes SetValue throw.
    /// </summary>
    static void Wire(object target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        }
    }
}
