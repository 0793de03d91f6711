/*
 * Holds persistent game state and helpers that the room scripts share through the static instance.
 * Awake makes the first Globals the instance and calls Destroy on later copies. It keeps the root
 * of its hierarchy across scene loads, loads the sound clips from Resources and starts the music.
 * The instance holds lives, booty count, held key, spawn coordinates, on-screen movement flags and
 * per-room tables of opened doors and collected booty. Static helpers parse Name_Number tags and
 * scene names, map numbers to colours, play sounds, and edit tagged UI objects whose scene number
 * equals currentRoom.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Globals : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake. BigDoor checks it for null and sends the player to Menu, while the
    /// other scripts shown read it directly.
    /// </summary>
    public static Globals instance;

    public bool testing;
    public int testStartRoom;
    public Vector2 testStartPos;

    public enum SFX
    {
        ACCESS_DENIED = 0,
        DOOR_OPEN = 1,
        KEY_COLLECT = 2,
        ROBOT_DEATH = 3,
        BIG_DOOR = 4,
        MENU_MUSIC = 5,
        EXPLOSION = 6,
        TICK = 7
    }

    /// <summary>
    /// These are static, so the AudioSource and clips belong to the class rather than one instance.
    /// Start and Awake load them only while sfxSource is still null.
    /// </summary>
    private static AudioSource sfxSource;
    public static AudioClip sfxDenied;
    public static AudioClip sfxDoor;
    public static AudioClip sfxKey;
    public static AudioClip sfxBigDoor;
    public static AudioClip sfxDead;
    public static AudioClip sfxMenuMusic;
    public static AudioClip sfxTick;
    public static AudioClip sfxExplosion;

    /// <summary>
    /// BigDoor and Ladder read moveUp and moveDown as alternatives to the arrow keys and the
    /// vertical axis.
    /// </summary>
    public bool moveLeft;
    public bool moveDown;
    public bool moveUp;
    public bool moveRight;

    public bool doUpdate;

    public int lives;
    public int bootyCount;
    public float playerX;
    public float playerY;
    public string currentScene;

    public int currentKey;
    public int currentRoom;
    /// <summary>
    /// Both tables are indexed [room, number]: 21 rooms by 10 doors, and 21 rooms by 11 booty
    /// items. Start replaces them with fresh arrays whose entries are null. Because Door, Key and
    /// SetBootyScore read .opened or .collected directly, resetDoors has to run after Start and
    /// before those reads.
    /// </summary>
    public Door[,] door = new Door[21,10];
    public Booty[,] booty = new Booty[21,11];

    /// <summary>
    /// This nested Door is a plain flag holder, separate from the Door MonoBehaviour. Inside
    /// Globals, the name Door refers to this class.
    /// </summary>
    public class Door
    {
        public bool opened { get; set; }

        public Door()
        { }
    }

    public class Booty
    {
        public bool collected { get; set; }

        public Booty()
        { }
    }

    public Vector2 firstStartPos = new Vector2();

    // Start is called before the first frame update
    void Start()
    {
        if (sfxSource == null)
        {
            SetUpSound();
        }

        firstStartPos = new Vector2(3.14f, 3.7f);

        doUpdate = true;

        door = new Door[21, 10];
        booty = new Booty[21, 11];
    }

    /// <summary>
    /// DontDestroyOnLoad works on root objects, so this walks up to the top parent and keeps that
    /// whole hierarchy across scene loads.
    /// </summary>
    private void DontDestroyRootOnLoad(GameObject myObj)
    {
        Transform root = myObj.transform;
        while (root.parent != null)
        {
            root = root.parent;
        }

        DontDestroyOnLoad(root.gameObject);
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyRootOnLoad(gameObject);

        if (sfxSource == null)
        {
            SetUpSound();
        }

        // Music starts as soon as Globals wakes. Any later PlaySound swaps the clip on the single
        // AudioSource, so only one sound plays at a time.
        PlaySound(SFX.MENU_MUSIC);
    }

    /// <summary>
    /// Needs an AudioSource on the same GameObject. The names are Resources paths, and a missing
    /// file leaves its clip null.
    /// </summary>
    private void SetUpSound()
    {
        sfxSource = GetComponent<AudioSource>();
        sfxDenied = Resources.Load<AudioClip>("Access_denied");
        sfxDoor = Resources.Load<AudioClip>("DoorOpen");
        sfxDead = Resources.Load<AudioClip>("Robot_death");
        sfxBigDoor = Resources.Load<AudioClip>("UseBigDoor");
        sfxKey = Resources.Load<AudioClip>("KeyCollect");
        sfxMenuMusic = Resources.Load<AudioClip>("Music");
        sfxTick = Resources.Load<AudioClip>("Tick");
        sfxExplosion = Resources.Load<AudioClip>("Xplosion");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Splits on underscore and parses the second piece. Room_7 gives 7, Key_12 gives 12, and
    /// Baddy_2_a still gives 2 because later pieces are ignored. Player and Door_x give -1, which
    /// callers treat as no number and GetColorFromNumber maps to black.
    /// </summary>
    public static int GetNumberFromName(string elementName)
    {
        char[] separator = { '_' };
        
        string[] result;
        int myNumber;

        result = elementName.Split(separator);

        if (result.Length > 1)
        {
            if (int.TryParse(result[1], out myNumber))
            {
                return (myNumber);
            }
            else
            {
                return (-1);
            }
        }
        else
        {
            return (-1);
        }
    }

    /// <summary>
    /// Returns the upper-cased part before the first underscore, so Block_3 gives BLOCK and Player
    /// gives PLAYER. An empty name gives an empty string.
    /// </summary>
    public static string GetObjectFromName(string elementName)
    {
        char[] separator = { '_' };

        string[] result;

        result = elementName.Split(separator);

        if (result.Length > 0)
        {
            return result[0].ToUpper();
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// A single-mode load unloads the current scene objects, except hierarchies kept with
    /// DontDestroyOnLoad such as the Globals root.
    /// </summary>
    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(sceneName));
    }

    /// <summary>
    /// Maps the enum value to its loaded clip and restarts the shared AudioSource with it, cutting
    /// off whatever was playing. A value outside the enum leaves the clip null.
    /// </summary>
    public static void PlaySound(SFX sfxToPlay)
    {
        AudioClip clipToPlay = null;

        switch (sfxToPlay)
        {
            case SFX.ACCESS_DENIED:
                clipToPlay = sfxDenied;
                break;
            case SFX.DOOR_OPEN:
                clipToPlay = sfxDoor;
                break;
            case SFX.KEY_COLLECT:
                clipToPlay = sfxKey;
                break;
            case SFX.ROBOT_DEATH:
                clipToPlay = sfxDead;
                break;
            case SFX.BIG_DOOR:
                clipToPlay = sfxBigDoor;
                break;
            case SFX.MENU_MUSIC:
                clipToPlay = sfxMenuMusic;
                break;
            case SFX.TICK:
                clipToPlay = sfxTick;
                break;
            case SFX.EXPLOSION:
                clipToPlay = sfxExplosion;
                break;
        }

        sfxSource.clip = clipToPlay;
        sfxSource.Play();
    }

    

    /// <summary>
    /// Creates every door and booty entry as closed or uncollected, then recounts booty, which
    /// therefore comes out as 0.
    /// </summary>
    public void resetDoors()
    {
        int i;
        int j;

        for (i = 0; i < 21; i++)
        {
            for (j = 0; j < 10; j++)
            {
                door[i, j] = new Door();
                door[i, j].opened = false;
            }
        }

        int bootyIndex = 0;
        for (int k = 0; k < 21; k++)
        {
            for (int l = 0; l < 11; l++)
            {
                bootyIndex++;
                booty[k, l] = new Booty();
                booty[k, l].collected = false;
            }
        }

        SetBootyScore();
    }

    /// <summary>
    /// Checks sfxSource for null, so it does nothing if called before SetUpSound has run.
    /// </summary>
    public static void StopSound()
    {
        if (sfxSource != null)
        {
            sfxSource.Stop();
        }
    }

    /// <summary>
    /// Each number from 0 to 9 has its own colour: 8 is orange (1, 0.5, 0) and 0 is light grey.
    /// Anything else, including the -1 from a tag without a number, is black.
    /// </summary>
    public static Color GetColorFromNumber(int num)
    {
        switch (num)
        {
            case 1:
                return Color.cyan;
            case 2:
                return Color.red;
            case 3:
                return Color.magenta;
            case 4:
                return Color.green;
            case 5:
                return Color.blue;
            case 6:
                return Color.yellow;
            case 7:
                return Color.white;
            case 8:
                return new Color(1, 0.5f, 0);
            case 9:
                return Color.gray;
            case 0:
                return new Color(0.7f, 0.7f, 0.7f);
            default:
                return Color.black;
        }
    }

    /// <summary>
    /// Returns the first object with this exact tag whose scene number equals currentRoom, or null
    /// if there is none. FindGameObjectsWithTag returns only active objects, so a hidden match is
    /// not found.
    /// </summary>
    public static GameObject GetObjectFromCurrentRoomByFullTag(string myTag)
    {
        GameObject[] allObj = GameObject.FindGameObjectsWithTag(myTag);

        foreach (GameObject obj in allObj)
        {
            if (Globals.GetNumberFromName(obj.scene.name) == Globals.instance.currentRoom)
            {
                return (obj);
            }
        }

        return (null);
    }

    /// <summary>
    /// Counts collected flags across all 21 x 11 entries from scratch, so five rooms with all 11
    /// items collected give 55. BigDoor compares this total with 125.
    /// </summary>
    public static void SetBootyScore()
    {
        instance.bootyCount = 0;
        for (int room = 0; room < 21; room++)
        {
            for (int booty = 0; booty < 11; booty++)
            {
                if (instance.booty[room, booty].collected)
                {
                    instance.bootyCount = instance.bootyCount + 1;
                }
            }
        }
    }

    /// <summary>
    /// Uses the same room match as GetObjectFromCurrentRoomByFullTag and sets the Text on the first
    /// match. If no active object in the current room has the tag, nothing changes.
    /// </summary>
    public static void SetTextOfGameObjectByNameAndCurrentScene(string myTag, string myText)
    {
        GameObject[] allObj = GameObject.FindGameObjectsWithTag(myTag);
        Text myTextObj;

        foreach (GameObject obj in allObj)
        {
            if (Globals.GetNumberFromName(obj.scene.name) == Globals.instance.currentRoom)
            {
                myTextObj = obj.GetComponent<Text>();
                myTextObj.text = myText;
                return;
            }
        }

        return;
    }

    /// <summary>
    /// Same room match, then sets localScale on the first match's Image transform.
    /// </summary>
    public static void SetImageScaleOfGameObjectByNameAndCurrentScene(string myTag, Vector3 myScale)
    {
        GameObject[] allObj = GameObject.FindGameObjectsWithTag(myTag);
        Image myImageObj;

        foreach (GameObject obj in allObj)
        {
            if (Globals.GetNumberFromName(obj.scene.name) == Globals.instance.currentRoom)
            {
                myImageObj = obj.GetComponent<Image>();
                myImageObj.transform.localScale = myScale;
                return;
            }
        }

        return;
    }

    /// <summary>
    /// Same room match, then sets the Image colour. Door, Key and BigDoor use it to show or clear
    /// the key indicator.
    /// </summary>
    public static void SetImageColorOfGameObjectByNameAndCurrentScene(string myTag, Color myColor)
    {
        GameObject[] allObj = GameObject.FindGameObjectsWithTag(myTag);
        Image myImageObj;

        foreach (GameObject obj in allObj)
        {
            if (Globals.GetNumberFromName(obj.scene.name) == Globals.instance.currentRoom)
            {
                myImageObj = obj.GetComponent<Image>();
                myImageObj.color = myColor;
                return;
            }
        }

        return;
    }
}
