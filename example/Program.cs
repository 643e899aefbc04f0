// The host's part, done in the game by the engine and the scene files: builds the scenes, turns
// typed commands into keyboard, mouse and button input, and runs the stand-in engine's frames.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main resets the engine with Scenes as its build list, so scene 0 is the menu, and then feeds it
/// console lines until input ends or Application.Quit sets Engine.quit. Blank lines and lines
/// starting with # are skipped, and each other line goes to Command. After a line Command
/// understood, a status line gives the scene index, the GameManager's lives or "-", and where
/// Player and Main Camera stand. Command turns a line into keys, axes, a pointer or a method call,
/// runs engine frames, then releases all input so nothing carries over to the next line. Menu and
/// Level are the scene builders the engine calls on each load.
/// </summary>
public static class Program
{
    /// <summary>
    /// The menu, then the same level ten times, so that all nine lives can be spent.
    /// </summary>
    public static readonly Action[] Scenes = new Action[] { Menu }.Concat(Enumerable.Repeat<Action>(Level, 10)).ToArray();

    // The first five loop.
    private static readonly string[] sons = { "Nuit", "Aube", "Jour", "Paradis", "Deplacement", "Puffs", "MortBanane", "MortElec", "MortSachet", "MortPont", "MortBaies", "MortAbeille", "MortAraignee", "MortVoiture", "MortGuitare" };

    private static void Main()
    {
        Engine.Reset(Scenes);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // The && chain calls Command only for lines with text, and prints the status only when
            // Command understood the line, so "# note" is skipped without a "not understood"
            // message.
            if (line.Length > 0 && !line.StartsWith("#") && Command(line))
            {
                GameManager gameManager = UnityEngine.Object.FindObjectOfType<GameManager>();
                Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex + " lives " + (gameManager == null ? "-" : "" + gameManager.numberOfLifes)
                    + " player " + Where("Player") + " camera " + Where("Main Camera"));
            }
        }
    }

    /// <summary>
    /// Runs one command: hold N KEY..., press METHOD or click NAME. Any other line is not understood.
    /// </summary>
    public static bool Command(string line)
    {
        // The line must hold at least one word, because words[0] is read unguarded; Main never
        // passes an empty line.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject target = words.Length == 2 && words[0] == "click" ? GameObject.Find(words[1]) : null;
        bool understood = true;
        // All stops at the first word Hold refuses, and Release below clears the keys set before
        // it, so "hold 5 E Q" runs no frame and is not understood. A frame count of zero or less
        // is understood and runs nothing.
        if (words[0] == "hold" && words.Length > 1 && int.TryParse(words[1], out int frames) && words.Skip(2).All(Hold))
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
        }
        else if (words[0] == "press" && words.Length == 2)
        {
            // A UI button: the method on each live script that has it.
            foreach (MonoBehaviour script in Engine.Scripts())
            {
                // Only public methods with no parameters, declared on the script's own class, are
                // found, and ?. skips scripts without one, so "press GoNext" calls GoNext on every
                // live script that declares it.
                script.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes)?.Invoke(script, null);
            }
            Engine.Frame();
        }
        else if (target != null)
        {
            Engine.pointer = target;
            // Mouse0 held for one frame reads as a fresh press through GetMouseButtonDown(0),
            // because the previous frame's keys were cleared, and the engine sends OnMouseOver to
            // the pointer's scripts in that same frame.
            Engine.keys.Add(KeyCode.Mouse0);
            Engine.Frame();
        }
        else
        {
            Console.WriteLine("not understood: " + line);
            understood = false;
        }
        // Input is released after every command, understood or not; the last frame's keys are
        // cleared too, so a key held again in the next command counts as pressed down on its first
        // frame.
        Engine.Release();
        return understood;
    }

    /// <summary>
    /// Accepts Horizontal=v or Vertical=v, with v read in invariant culture and within -1..1, and
    /// the keys E and Escape; "Horizontal=0.5" sets that axis to 0.5, while "Horizontal=2" or
    /// "Horizontal=0,5" gives false and so does any other word.
    /// </summary>
    private static bool Hold(string key)
    {
        string[] axis = key.Split('=');
        if (axis.Length == 2 && (axis[0] == "Horizontal" || axis[0] == "Vertical")
            && float.TryParse(axis[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value) && Math.Abs(value) <= 1)
        {
            Engine.axes[axis[0]] = value;
            return true;
        }
        if (key == "E" || key == "Escape")
        {
            Engine.keys.Add(Enum.Parse<KeyCode>(key));
            return true;
        }
        return false;
    }

    private static string Where(string name)
    {
        GameObject o = GameObject.Find(name);
        return o == null ? "-" : o.transform.position.ToString();
    }

    private static void Menu()
    {
        GameObject loading = new GameObject("Loading");
        loading.SetActive(false);
        new GameObject("Menu").AddComponent<StartGame>().loading = loading;
    }

    private static void Level()
    {
        // The player needs its Rigidbody because the engine reports overlaps only for pairs where
        // one side has one; no other object here gets a Rigidbody, so trap boxes never trigger
        // each other.
        GameObject player = Box("Player", 0, 0);
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        player.AddComponent<MovementPlayer>();
        Child("Model", player, true);
        EquipAnObject equip = player.AddComponent<EquipAnObject>();
        equip.rateau = Child("Rateau", player, false);
        equip.baton = Child("Baton", player, false);
        equip.partition = Child("Partition", player, false);

        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 10, 0);
        camera.AddComponent<CameraFollow>();

        GameObject gameManager = new GameObject("GameManager");
        gameManager.AddComponent<GameManager>().numberOfLifesText = Child("Lives", gameManager, true).AddComponent<Text>();

        new GameObject("AudioManager").AddComponent<AudioManager>().sounds = sons.Select((son, i) =>
            new Sound { name = son, clip = new AudioClip { name = son }, volume = 1, pitch = 1, loop = i < 5 }).ToArray();

        GameObject canvas = new GameObject("Canvas");
        player.AddComponent<Mort>().canvasAnim = canvas.AddComponent<Animator>();
        canvas.AddComponent<PauseMenu>().pauseMenuUI = Child("PauseMenuUI", canvas, false);

        // Traps stand on the row z = 3, three units apart, and each box is 1 wide, so a player
        // placed on one trap's x overlaps that trap alone; Bridge and Fall share x = -3 and are
        // touched together.
        Box("Banana", -12, 3).AddComponent<Banana>().methodeDeMort = "Banane";
        Box("Cable", -9, 3).AddComponent<Cable>().methodeDeMort = "Electrocution";
        GameObject bagObject = Box("Bag", -6, 3);
        Bag bag = bagObject.AddComponent<Bag>();
        bag.methodeDeMort = "Bag";
        bag.bag = bagObject;
        Box("Bridge", -3, 3).AddComponent<BridgeDestroy>();
        Box("Fall", -3, 3).AddComponent<Banana>().methodeDeMort = "Fall";
        Box("Berries", 3, 3).AddComponent<ColideWithObject>().methodeDeMort = "Baies";
        GameObject hive = Box("Hive", 6, 3);
        hive.AddComponent<Animator>();
        hive.AddComponent<Ruche>().methodeDeMort = "Abeille";
        GameObject spider = Box("Spider", 9, 3);
        spider.AddComponent<Animator>();
        spider.AddComponent<Araignee>().methodeDeMort = "Araignée";
        Road road = Box("Road", 12, 3).AddComponent<Road>();
        road.methodeDeMort = "Voiture";
        road.animator = new GameObject("Car").AddComponent<Animator>();
        GameObject guitar = Box("Guitar", 15, 3);
        JeterGuitare jeterGuitare = guitar.AddComponent<JeterGuitare>();
        jeterGuitare.methodeDeMort = "Guitare";
        jeterGuitare.animator = guitar.AddComponent<Animator>();

        string[] objets = { "Rateau", "Baton", "Partition" };
        for (int i = 0; i < objets.Length; i++)
        {
            // Pickup zones lie on z = -3 at x = -3, 0 and 3, away from the traps; each zone's
            // objet is the name of one of the hidden player children given to EquipAnObject above.
            GameObject zone = Box("PickUp" + objets[i], -3 + 3 * i, -3);
            PickUp pickUp = zone.AddComponent<PickUp>();
            pickUp.objet = objets[i];
            pickUp.gameObject = zone;
        }
        Box("Puffs", 6, -3).AddComponent<Puffs>();

        GameObject lamp = new GameObject("Lamp");
        lamp.transform.position = new Vector3(0, 0, 6);
        lamp.AddComponent<Renderer>();
        ObjectBlinking blinking = lamp.AddComponent<ObjectBlinking>();
        // Serialized private fields, set as the inspector would.
        typeof(ObjectBlinking).GetField("definedLoopTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(blinking, 1f);
        typeof(ObjectBlinking).GetField("maxBlinkingColorIntensity", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(blinking, 1f);
    }

    /// <summary>
    /// An object at (x, 0, z) with a 1x1x1 box.
    /// </summary>
    private static GameObject Box(string name, float x, float z)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, 0, z);
        o.AddComponent<Collider>();
        return o;
    }

    private static GameObject Child(string name, GameObject parent, bool active)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        // While a scene is built the engine prints nothing, so hiding a child here gives no
        // "hidden" line.
        child.SetActive(active);
        return child;
    }
}
