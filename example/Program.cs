// The engine's part on the stand-in engine: builds each scene as its inspector wires it, loads the menu
// (level 2), then runs the commands read from standard input (see README) in frames of 1/60 s.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public static class Program
{
    /// <summary>
    /// One frame of engine time; Wait turns seconds into a whole number of these frames, so 0.5 s
    /// is 30 frames.
    /// </summary>
    public const float FrameTime = 1 / 60f;

    public static void Main()
    {
        // Load also installs Build as Application.BuildLevel, so every later LoadLevel call, from
        // a script or a test, rebuilds its scene through Build.
        Load(2);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces give no empty words, and blank lines and lines whose first word
            // starts with "#" are skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                // A failing command, such as an unknown key name, an unparsable number or a
                // missing object, is printed, and the loop goes on to read the next line.
                Console.WriteLine($"{e.GetType().Name}: {e.Message}");
            }
        }
    }

    /// <summary>Runs one command; a click or contact is delivered by SendMessage, then a frame.</summary>
    public static void Run(params string[] words)
    {
        // The first word is a command (key, wait, show) or, failing that, the name of an active
        // object to send a message to.
        switch (words[0])
        {
            case "key":
                var key = Enum.Parse<KeyCode>(words[1]);
                // A key newly held also counts as pressed down for its first frame; "key UpArrow
                // 1" keeps it held for 60 frames, and with no time given it is held for one frame.
                Input.Hold(key, true);
                Wait(words.Length > 2 ? Seconds(words[2]) : FrameTime);
                // The key is released only after the frames have run, so GetKey is true throughout
                // them and false afterwards.
                Input.Hold(key, false);
                break;
            case "wait":
                Wait(Seconds(words[1]));
                break;
            case "show":
                Console.WriteLine(Show(Named(words[1])));
                break;
            default:
                // Form "<object> <method> [arg]": an integer third word is passed as an int; any
                // other third word is taken as an object name, found even if inactive, and its
                // Collider is passed, which is null if it has none.
                object arg = null;
                if (words.Length > 2)
                {
                    arg = int.TryParse(words[2], out int number) ? number : Named(words[2]).GetComponent<Collider>();
                }
                // Find sees only objects active in the hierarchy, so a message to a hidden object
                // fails here.
                var target = GameObject.Find(words[0]) ?? throw new ArgumentException("no active object " + words[0]);
                target.SendMessage(words[1], arg);
                // One frame follows so that what the message set in motion (Start of new scripts,
                // Update, scheduled calls) runs once.
                Frames(1);
                break;
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same whatever the machine's locale.
    /// </summary>
    static float Seconds(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// Rounds to the nearest frame with at least one: 1 s gives 60 frames, while 0.001 s or a
    /// negative time gives 1.
    /// </summary>
    static void Wait(float seconds) => Frames(Math.Max(1, (int)Math.Round(seconds / FrameTime)));

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(FrameTime);
        }
    }

    /// <summary>Loads a level, then runs a frame, so that its scripts have started.</summary>
    public static void Load(int level)
    {
        // This is set before LoadLevel, which clears the objects and scheduled calls and then
        // calls BuildLevel; without it the new scene would be empty.
        Application.BuildLevel = Build;
        Application.LoadLevel(level);
        // Awake and OnEnable already ran when components were added to active objects; this frame
        // runs Start.
        Frames(1);
    }

    /// <summary>The scene's object of that name, active or not.</summary>
    public static GameObject Named(string name) => Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);

    /// <summary>
    /// Gives one line per object: name, own active flag, position and angles, then each component
    /// except Transform in the order added, e.g. "Boat active=True position=(60.00, 0.00, 0.00)
    /// rotation=(0.00, 0.00, 0.00) Rigidbody isKinematic=False velocity=(0.00, 0.00, 0.00)
    /// BoatControl(enabled=True)".
    /// </summary>
    public static string Show(GameObject o)
    {
        string line = $"{o.name} active={o.activeSelf} position={o.transform.position} rotation={o.transform.eulerAngles}";
        foreach (var c in o.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            line += " " + c.GetType().Name;
            line += c is Behaviour b ? $"(enabled={b.enabled})" : "";
            line += c is Text t ? $" text=\"{t.text}\"" : "";
            line += c is Rigidbody r ? $" isKinematic={r.isKinematic} velocity={r.velocity}" : "";
        }
        return line;
    }

    public static void Build(int level)
    {
        // This is the entry chosen before the load; when it is null, only the level number is
        // printed.
        var chosen = LevelManager.Instance.currentLevel;
        Console.WriteLine($"level {level} loaded" + (chosen == null ? "" : $": LevelNumber {chosen.LevelNumber}, Time {chosen.Time}"));
        // Only levels 2 (menu) and 3 (gameplay) get objects; any other level stays empty after
        // LoadLevel has cleared the scene.
        if (level == 2)
        {
            Menu();
        }
        else if (level == 3)
        {
            GamePlay();
        }
    }

    static GameObject Make(string name, float x, float z, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, 0, z);
        // The active flag is set before any component is added, so scripts added to an inactive
        // object get Awake and OnEnable only when the object is later shown.
        o.SetActive(active);
        return o;
    }

    static void Menu()
    {
        var o = Make("LevelController", 0, 0);
        // The component is added while its object is active, so its Awake and OnEnable run now,
        // before the fields below are filled; its Start runs in the frame after the load.
        var menu = o.AddComponent<LevelController>();
        menu.audio = o.AddComponent<AudioSource>();
        menu.OnButtonClick = new AudioClip();
        string[] hidden = { "cost2500", "cost3500", "Loading", "setting", "GetFreeCoinsBg", "EnoughCoinsUnLockBg", "DoNotEnoughCoinsUnLockBg" };
        int x = 0;
        // Each public GameObject field gets an object of the same name, one unit further along x,
        // which is how commands and tests reach it by name; the listed panels start hidden.
        foreach (var field in typeof(LevelController).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            field.SetValue(menu, Make(field.Name, ++x, 0, !hidden.Contains(field.Name)));
        }
        menu.setting.tag = "Setting";
        menu.coins = Make("coins", ++x, 0).AddComponent<Text>();
        // 19 locks named Lock2 to Lock20, so Locks[0] belongs to level 2 and level 1 has no lock.
        menu.Locks = Enumerable.Range(2, 19).Select(i => Make("Lock" + i, i, 5)).ToArray();
        // Entries for levels 1 to 20, created even without a public constructor, with Time 60 + 30
        // × level: 90 for level 1, 660 for level 20.
        menu.levels = Enumerable.Range(1, 20).Select(i =>
        {
            var entry = (LevelManager)Activator.CreateInstance(typeof(LevelManager), true);
            entry.Time = 60 + 30 * i;
            return entry;
        }).ToArray();
    }

    static void GamePlay()
    {
        var car = Make("Car", 0, 0);
        car.AddComponent<Rigidbody>();
        car.AddComponent<RCCCarControllerV2>();
        car.AddComponent<tohidepass>();
        var body = Make("CarBody", 0, 1, true, "Player");
        body.AddComponent<Collider>();
        // Car is made the parent so that hiding Car also hides CarBody, since activity follows the
        // parent; the two positions stay separate.
        body.transform.parent = car.transform;

        var start = Make("StartPoint", 0, 10);
        start.AddComponent<Collider>();
        var startGame = start.AddComponent<startinggame>();
        startGame.Caracters = Make("Caracters", 3, 10);
        startGame.Destination = Make("Destination", 50, 60);
        startGame.Destination.AddComponent<Collider>();
        startGame.startingpoint = start;

        var arrow = Make("Arrow", 0, 5);
        arrow.AddComponent<LookatTarget>();
        arrow.AddComponent<CustomController>();

        var soldier = Make("Soldier", 20, 0, true, "soldier");
        soldier.AddComponent<Collider>();
        soldier.AddComponent<TransformFunctions>();

        var ship = Make("Ship", 40, 0);
        // Both scripts are disabled from the start, so they get no Start or Update until something
        // enables them.
        ship.AddComponent<ShipController>().enabled = false;
        ship.AddComponent<GameShip>().enabled = false;
        var boarding = Make("ShipTrigger", 30, 0).AddComponent<shipon>();
        boarding.Character = soldier;
        boarding.Ship = ship;
        // Both objects start hidden, so CameraMoveUpSide, added to ShipCam while it is hidden,
        // wakes only when ShipCam is shown.
        boarding.shipCan = Make("shipCan", 40, 5, false);
        boarding.ShipCam = Make("ShipCam", 40, -10, false);
        boarding.ShipCam.AddComponent<CameraMoveUpSide>();

        var boat = Make("Boat", 60, 0);
        boat.AddComponent<Rigidbody>();
        boat.AddComponent<BoatControl>().Boat = boat;

        Make("Pass", 0, 30, true, "Pass").AddComponent<Collider>();
    }
}
