/*
 * Drives the game from text: Main calls Start, which hands BuildScene to the engine and requests
 * the menu, then passes each input line to Play until input ends. Play turns a line into the held
 * keys, axes and released Jump that the scripts read, calls any named button method at once, runs
 * the requested frames and can print the scene. Scenes are built in code, with the menu, the final
 * screen or the one room layout chosen by scene name and assembled from helpers that make tagged
 * objects with sprites and boxes. Start has to run first, since the engine builds every loaded
 * scene through the delegate it sets.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine's part: builds each scene as it loads, then plays the game a line of input a frame.
public static class Program
{
    public static void Main()
    {
        Start();

        string line;
        // An empty line still runs one frame; only the end of input stops the loop.
        while ((line = Console.ReadLine()) != null)
        {
            Play(line);
        }
    }

    public static void Start()
    {
        // LoadRequestedScene invokes this delegate with no null check, so it must be set before
        // the first frame serves the request below.
        Engine.buildScene = BuildScene;
        SceneManager.LoadScene("Menu");

        // the menu loads at the end of a frame and is shown after its first one
        Engine.RunFrame();
        // The menu's objects were built and woken in the first frame; this one calls their Start
        // and then their Update.
        Engine.RunFrame();
    }

    // a line: an optional count of frames, then keys held, Jump let go, Axis=value, a button's method, or show
    public static void Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames;
        // A leading integer is the frame count: "50 RightArrow" holds the arrow for 50 frames, one
        // second at 0.02 each; a count of 0 or less still applies the rest of the line but runs no
        // frame.
        if (words.Length > 0 && int.TryParse(words[0], out frames))
        {
            words = words.Skip(1).ToArray();
        }
        else
        {
            frames = 1;
        }

        // Held keys and axes last only for this line's frames, while a released Jump is cleared
        // after each frame, so GetButtonUp("Jump") is true in the line's first frame only.
        Input.keysHeld.Clear();
        Input.axes.Clear();
        foreach (string word in words)
        {
            string[] axis = word.Split('=');
            if (axis.Length == 2)
            {
                // Invariant culture reads "Horizontal=-0.5" with a dot in any locale; a bad number
                // throws and, with nothing catching it, ends the run.
                Input.axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
            }
            else if (Enum.TryParse(word, out KeyCode key))
            {
                // Key names must match KeyCode exactly, case included; any other word falls
                // through to Jump, show or a button name, and a button is invoked here, before the
                // line's frames run.
                Input.keysHeld.Add(key);
            }
            else if (word == "Jump")
            {
                Input.buttonsLetGo.Add(word);
            }
            else if (word != "show")
            {
                Click(word);
            }
        }

        for (int i = 0; i < frames; i++)
        {
            Engine.RunFrame();
            Input.buttonsLetGo.Clear();
        }

        if (words.Contains("show"))
        {
            Show();
        }
    }

    private static GameObject[] SceneObjects()
    {
        // Only active objects of the active scene count, so ones moved to DontDestroyOnLoad are
        // neither clicked nor shown.
        return Resources.FindObjectsOfTypeAll<GameObject>()
            .Where(obj => obj.activeSelf && obj.scene.name == SceneManager.GetActiveScene().name).ToArray();
    }

    // calls the method as the UI button that names it would
    private static void Click(string method)
    {
        foreach (GameObject obj in SceneObjects())
        {
            // GetComponent returns the object's first script, so methods on a second script are
            // never found.
            MonoBehaviour script = obj.GetComponent<MonoBehaviour>();
            MethodInfo button = script?.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (button != null)
            {
                // No arguments are passed, so the method must take none; objects are searched in
                // creation order and only the first match runs.
                button.Invoke(script, null);
                return;
            }
        }

        Console.WriteLine("no button: " + method);
    }

    private static void Show()
    {
        foreach (GameObject obj in SceneObjects())
        {
            Color? colour = obj.GetComponent<SpriteRenderer>()?.color ?? obj.GetComponent<Image>()?.color;
            Console.WriteLine($"{obj.name} [{obj.tag}] at {obj.transform.position} rotation {obj.transform.rotation} scale {obj.transform.localScale}"
                + (colour != null ? " colour " + colour : "")
                + (obj.GetComponent<Text>() != null ? " text \"" + obj.GetComponent<Text>().text + "\"" : "")
                + (obj.GetComponent<Camera>() != null ? " rect " + obj.GetComponent<Camera>().rect : ""));
        }
    }

    private static void BuildScene(string scene)
    {
        if (scene == "Menu")
        {
            BuildMenu();
        }
        else if (scene == "Room_21")
        {
            BuildFinalScreen();
        }
        else
        {
            BuildRoom(Globals.GetNumberFromName(scene));
        }
    }

    private static GameObject Make(string name, string tag, float x, float y)
    {
        // The new object joins the active scene, which LoadRequestedScene has already switched to
        // the scene being built.
        GameObject obj = new GameObject(name);
        obj.tag = tag;
        obj.transform.position = new Vector3(x, y, 0);
        return obj;
    }

    private static void AddBox(GameObject obj, float width, float height, bool isTrigger)
    {
        Collider2D box = obj.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
    }

    // a coloured shape with a trigger the player touches
    private static GameObject MakeSprite(string name, string tag, float x, float y, float width, float height)
    {
        GameObject obj = Make(name, tag, x, y);
        obj.AddComponent<SpriteRenderer>();
        AddBox(obj, width, height, true);
        return obj;
    }

    // a floor the player stands on and touches
    private static GameObject MakeFloor(string name, float x, float y, float width)
    {
        GameObject floor = MakeSprite(name, "Untagged", x, y, width, 0.4f);
        // The same-sized solid box is needed because the engine pushes bodies only out of solid
        // boxes but sends trigger messages only for pairs holding a trigger.
        AddBox(floor, width, 0.4f, false);
        return floor;
    }

    private static void BuildMenu()
    {
        GameObject globals = Make("Globals", "Untagged", 0, 0);
        globals.AddComponent<AudioSource>();
        globals.AddComponent<Globals>();

        MainMenu menu = Make("MainMenu", "Untagged", 0, 0).AddComponent<MainMenu>();
        menu.mainMenuPanel = Make("MainMenuPanel", "Untagged", 0, 0);
        menu.creditsPanel = Make("CreditsPanel", "Untagged", 0, 0);
        menu.instructionsPanel = Make("InstructionsPanel", "Untagged", 0, 0);
        menu.creditsPanel.transform.Rotate(90, 0, 0);
        menu.instructionsPanel.transform.Rotate(90, 0, 0);
    }

    private static void BuildFinalScreen()
    {
        FinalScreen mrBooty = MakeSprite("MrBooty", "Untagged", -3, -1, 1, 1).AddComponent<FinalScreen>();
        mrBooty.mrsBooty = MakeSprite("MrsBooty", "Untagged", 3, -1, 1, 1);
        mrBooty.kisses = Make("Kisses", "Untagged", 0, 0).AddComponent<ParticleSystem>();
    }

    // one layout for every room: a top floor split by a ladder down to a long floor below
    private static void BuildRoom(int room)
    {
        // the big doors come first: BigDoor.Awake sets the room that PlayerScript.Awake reads
        BigDoor nextRoomDoor = MakeSprite("BigDoor", "BigDoor_1", 5, 3.8f, 0.6f, 1.2f).AddComponent<BigDoor>();
        // Rooms lead on in a cycle of twenty: room 7 opens to 8, room 20 back to 1.
        nextRoomDoor.destRoom = room % 20 + 1;
        nextRoomDoor.destPosition = new Vector2(3.14f, 3.7f);
        MakeSprite("FinalBigDoor", "BigDoor_2", 2.6f, 3.8f, 0.6f, 1.2f).AddComponent<BigDoor>().destRoom = 21;

        GameObject player = Make("Player", "Player", 3.14f, 3.7f);
        player.AddComponent<Rigidbody2D>();
        // A 1-high box centred at y 3.7 has its bottom at 3.2, the top of TopFloorRight (x 2 to
        // 5.5), so the player starts standing on it.
        AddBox(player, 0.6f, 1, false);
        player.AddComponent<PlayerScript>().movespeed = 3;

        Make("LiveText", "LiveText", -7, 4.6f).AddComponent<Text>();
        Make("BatteryText", "BatteryText", -5, 4.6f).AddComponent<Text>();
        Make("BatteryPercImage", "BatteryPercImage", -3, 4.6f).AddComponent<Image>();
        Make("CurrentKeyImage", "CurrentKeyImage", 7, 4.6f).AddComponent<Image>();
        GameObject camera = Make("Main Camera", "Untagged", 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraForAndroid>().topBlocker = Make("TopBlocker", "Untagged", 0, 5).AddComponent<Image>();
        GameObject background = Make("Background", "Untagged", 0, 0);
        background.AddComponent<SpriteRenderer>();
        background.AddComponent<GradientColour>();

        DisappearingPlatform disappearing = MakeFloor("DisappearingPlatform", -6.75f, 3, 1.5f).AddComponent<DisappearingPlatform>();
        disappearing.switchMilliseconds = 2500;
        disappearing.isVisibleToStart = true;
        // The top floors span x -6 to 1 and 2 to 5.5, leaving a gap over the ladder at x 1.5; the
        // disappearing platform fills -7.5 to -6, and FloorBelow spans -7.5 to 6.5 with its top at
        // 1.2.
        MakeFloor("TopFloorLeft", -2.5f, 3, 7).AddComponent<Platform>();
        MakeFloor("TopFloorRight", 3.75f, 3, 3.5f).AddComponent<Platform>();
        MakeFloor("FloorBelow", -0.5f, 1, 14).AddComponent<Platform>();
        MovingPlatform moving = MakeFloor("MovingPlatform", 6, 3, 1).AddComponent<MovingPlatform>();
        moving.start = new Vector3(6, 3, 0);
        moving.finish = new Vector3(8, 3, 0);
        GameObject ladder = Make("Ladder", "Untagged", 1.5f, 2.2f);
        // The ladder box reaches from y 1.2 to 3.2, from the lower floor's top up to the top
        // floors' surface.
        AddBox(ladder, 0.4f, 2, true);
        ladder.AddComponent<Ladder>().speed = 2;

        GameObject key = MakeSprite("Key", "Key_1", 4.2f, 3.7f, 0.4f, 0.4f);
        key.AddComponent<Key>().theKey = key;
        key = MakeSprite("Key", "Key_2", 1.5f, 2.3f, 0.4f, 0.4f);
        key.AddComponent<Key>().theKey = key;
        GameObject door = MakeSprite("Door", "Door_1", -0.3f, 3.8f, 0.5f, 1.2f);
        // The door's trigger is 0.5 wide and its solid box 0.3, so the player touches the trigger
        // 0.1 before the solid box stops it.
        AddBox(door, 0.3f, 1.2f, false);
        door.AddComponent<Door>().theDoor = door;

        // a baddy walks the top floor between Block_1 and the door, on to Block_2 once the door is open
        MakeBlocker("Block_1", -5.5f);
        MakeBlocker("Block_2", 0.6f);
        GameObject baddy = MakeSprite("Baddy", "Baddy_1", -2, 3.6f, 0.6f, 0.8f);
        // The baddy has a body so its trigger can pair with the blockers, which have none; gravity
        // 0 keeps it at y 3.6, its 0.8-high box resting on the top floor's surface at 3.2.
        baddy.AddComponent<Rigidbody2D>().gravityScale = 0;
        Baddy walker = baddy.AddComponent<Baddy>();
        walker.startPos = new Vector2(-2, 3.6f);
        walker.startDirection = 1;
        walker.speed = 2;

        for (int i = 1; i <= 3; i++)
        {
            MakeSprite("Battery", "Booty_" + i, 1.6f + i, 1.7f, 0.4f, 0.5f);
        }

        // the bomb, its explosion and the drone wait off screen
        Make("Bomb", "Bomb_0", -12, 0).AddComponent<Bomb>();
        MakeSprite("Explosion", "Explosion_0", -12, 0, 1, 1).AddComponent<Explosion>();
        MakeSprite("Drone", "Baddy_0", -12, 0, 0.8f, 0.5f).AddComponent<Drone>();
    }

    private static void MakeBlocker(string tag, float x)
    {
        GameObject blocker = Make("Blocker", tag, x, 3.8f);
        AddBox(blocker, 0.2f, 1.2f, true);
        blocker.AddComponent<Blocker>();
    }
}
