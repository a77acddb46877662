// The host's part: builds the game's scenes in code, as Unity's scene files would, and feeds typed keys to the frame loop.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // Makes number text use a dot and no local separators, so status lines such as "(-1.00,
        // 0.00, 0.00)" and the parsed frame counts come out the same on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start(args.Length > 0 ? args[0] : "Intro");
        string line;
        while ((line = Console.ReadLine()) != null)
            if (line.Trim() != "")
                Console.WriteLine(Play(line));
    }

    /// <summary>
    /// Scene names map to builders that create every object of a scene. Load clears all objects
    /// first, so each call to Start gives a fresh scene, which the tests rely on.
    /// </summary>
    public static void Start(string scene)
    {
        Engine.scenes["Intro"] = () => Make("Intro").AddComponent<hamin>();
        Engine.scenes["Lvl1"] = Lvl1;
        Engine.scenes["Lvl2"] = Lvl2;
        Engine.Load(scene);
    }

    public static string Play(string line)
    {
        // A command is either "send <object> <method>" or "<keys> <frames>", where keys are
        // KeyCode names joined by '+' or the word none. For example, "RightArrow+LeftShift 50"
        // holds both keys for 50 frames.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Keys are released at the start of every command, so a key is held only during the frames
        // of the line that names it.
        Input.held.Clear();
        if (words[0] == "send")
        {
            // GameObject.Find sees only active objects, so a hidden or unknown target gives null
            // here and the call throws NullReferenceException.
            GameObject.Find(words[1]).SendMessage(words[2]);
            // One frame follows the message so that a scene load it requests, which SceneManager
            // only marks as pending, is carried out before the status is taken.
            Engine.Frame();
        }
        else
        {
            foreach (var key in words[0].Split('+').Where(k => k != "none"))
                Input.held.Add(Enum.Parse<KeyCode>(key));
            for (int i = int.Parse(words[1]); i > 0; i--)
                Engine.Frame();
        }
        return Status();
    }

    /// <summary>
    /// Unlike GameObject.Find, this also returns inactive objects, which Status and the tests need
    /// for banners and icons that start hidden.
    /// </summary>
    public static GameObject Get(string name) => GameObject.all.FirstOrDefault(o => o.name == name);

    static string Status()
    {
        // Bill exists only in Lvl1 and Bill2 only in Lvl2. In the Intro neither exists, and the
        // status is just the scene name.
        var player = Get("Bill") ?? Get("Bill2");
        if (player == null)
            return Engine.scene;
        var animator = player.GetComponent<Animator>();
        var camera = Get("Camera").transform;
        // Reports the player's position and stamina, every facing bool that is set (in the listed
        // order), the moving flag of that level's player class, the ghost position, the active
        // icons and banners, each door's Open bool and trigger flag, and the camera position with
        // its z tilt.
        return Engine.scene + " | player " + player.transform.position + " stamina " + Get("Stamina").GetComponent<Slider>().value
            + " facing " + string.Join(" ", new[] { "Up", "Down", "Left", "Right", "Upstay", "Downstay", "Leftstay", "Rightstay" }.Where(animator.GetBool))
            + ((Engine.scene == "Lvl1" ? Player.moving : Player2.moving) ? " moving" : " still")
            + " | ghost " + (Get("Ghost") ?? Get("Ghost21")).transform.position
            + " | shown:" + string.Concat(GameObject.all.Where(o => o.activeSelf && (o.name.StartsWith("Icon") || o.name is "Alamat" or "Win" or "Gameover")).Select(o => " " + o.name))
            + string.Concat(GameObject.all.Where(o => o.name.StartsWith("Door")).Select(o => " | " + o.name + " Open=" + o.GetComponent<Animator>().GetBool("Open") + " trigger=" + o.GetComponent<BoxCollider2D>().isTrigger))
            + " | camera " + camera.position + " tilt " + camera.rotation.eulerAngles.z.ToString("0.00");
    }

    /// <summary>
    /// Key1 is built first because Key2's Otherobject field is set to Key1's object.
    /// </summary>
    static void Lvl1()
    {
        var center = Make("GameCenter");
        center.AddComponent<GameCenter>();
        var bill = AddPlayer<Player>("Bill", 2);
        var ghost = AddGhost<Ghost>("Ghost", bill);
        var door = AddDoor<Door>("Door", -1, true, center, bill, ghost, Make("Win", active: false));
        var count = AddKey<objectscript>("Key1", 5, 1.5f, door);
        AddKey<objectscript2>("Key2", 5, -2, door).Otherobject = count.gameObject;
        AddCamera<Camera>(8);
    }

    static void Lvl2()
    {
        var center = Make("GameCenter2");
        center.AddComponent<GameCenter2>();
        var bill = AddPlayer<Player2>("Bill2", 1.7f);
        var ghost = AddGhost<Ghost21>("Ghost21", bill);
        var win = Make("Win", active: false);
        AddDoor<Door21>("Door21", -1, true, center, bill, ghost, win);
        var exit = AddDoor<Door22>("Door22", 12, false, center, bill, ghost, win);
        var count = AddKey<objectscript22>("Key22", 3, 1.5f, exit);
        AddKey<objectscript21>("Key21", 5, -2, exit).Otherobject = count.gameObject;
        AddKey<objectscript23>("Key23", 9, -2, exit).Otherobject = count.gameObject;
        AddCamera<Camera2>(10);
    }

    static GameObject AddPlayer<T>(string name, float speed) where T : MonoBehaviour, new()
    {
        var o = Make(name, -3, 0, "Player");
        // The player is the only object put on layer 8, the single layer in the ghost's
        // whatisenemy mask (1 << 8 = 256), so the ghost's circle checks find only the player.
        o.layer = 8;
        o.AddComponent<Animator>();
        o.AddComponent<Rigidbody2D>();
        o.AddComponent<SpriteRenderer>();
        Box(o, 0.6f, 0.6f, false);
        Script<T>(o, "movementspeed", speed, "light", Make("Flashlight"), "sld", Make("Stamina").AddComponent<Slider>(),
            "myaudiosource", o.AddComponent<AudioSource>(), "walk", new AudioClip { name = "footstep" });
        return o;
    }

    static GameObject AddGhost<T>(string name, GameObject player) where T : MonoBehaviour, new()
    {
        // Each ghost gets its own trigger room, 10 wide and 6 high, centred at x 6. It spans x 1
        // to 11 and y -3 to 3, which holds the ghost placed at (8, 1.5).
        Box(Make("Room", 6, 0, "Room"), 10, 6, true);
        var o = Make(name, 8, 1.5f);
        o.AddComponent<Rigidbody2D>();
        o.AddComponent<Animator>();
        o.AddComponent<SpriteRenderer>();
        Box(o, 0.6f, 0.6f, false);
        Script<T>(o, "direction", 1, "movementspeed", 1f, "light", Make("GhostLight"), "attackAreas", new[] { o.transform }, "attackradius", 1.5f,
            "killarea", new[] { o.transform }, "killradus", 0.3f, "whatisenemy", new LayerMask { value = 1 << 8 }, "enemy", player, "Player", player,
            "Gameover", Make("Gameover", active: false), "Alamat", Make("Alamat", active: false), "ghostaudiosource", o.AddComponent<AudioSource>(), "nani", new AudioClip { name = "nani" });
        return o;
    }

    static GameObject AddDoor<T>(string name, float x, bool open, GameObject center, GameObject player, GameObject ghost, GameObject win) where T : MonoBehaviour, new()
    {
        var o = Make(name, x, 0);
        o.AddComponent<Animator>();
        Box(o, 0.4f, 2, open);
        Script<T>(o, "gamecenter", center, "ghost", ghost, "Bill", player, "Win", win);
        return o;
    }

    static T AddKey<T>(string name, float x, float y, GameObject door) where T : MonoBehaviour, new()
    {
        var o = Make(name, x, y);
        o.AddComponent<SpriteRenderer>();
        Box(o, 0.5f, 0.5f, true);
        // The icon name drops the first three letters of the key name, so Key1 gives Icon1 and
        // Key22 gives Icon22.
        return Script<T>(o, "canvasobject", Make("Icon" + name.Substring(3), active: false), "Door", door);
    }

    static void AddCamera<T>(float xmax) where T : MonoBehaviour, new()
    {
        var o = Make("Camera");
        o.transform.position = new Vector3(0, 0, -10);
        Script<T>(o, "xmin", 0f, "xmax", xmax, "ymin", -1f, "ymax", 1f);
        Script<ShakeBehavior>(o, "cmp", o);
    }

    static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        o.SetActive(active);
        return o;
    }

    static void Box(GameObject o, float width, float height, bool trigger)
    {
        var box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    /// <summary>
    /// Arguments come as name, value pairs, set by reflection on public or private instance fields
    /// declared on T. A name T does not declare gives a null field and throws
    /// NullReferenceException, and each value must fit the field's type.
    /// </summary>
    static T Script<T>(GameObject o, params object[] fields) where T : MonoBehaviour, new()
    {
        var script = o.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, fields[i + 1]);
        return script;
    }
}
