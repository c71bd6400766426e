// The start, doing the engine editor's part: builds the menu (scene 0) and the game (scene 1,
// "SnowBoarding") from the real scripts, opens the menu, then reads one command a line, applies it,
// runs one frame and prints what the player would see and hear.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    const string Usage = "commands: run N | down KEY | up KEY (Space, LeftShift, A, D) | tilt X | touch Began|Moved|Ended X Y"
        + " | hit Tree|Stone|Ramp|SuperJump|Ground|Coin | click SCRIPT.METHOD [NUMBER]";

    /// <summary>The rider's script in scene 1: JustMovement (with ScoreConCopy), PlayerMovement or PlayerMove.</summary>
    public static string Rider = "JustMovement";

    /// <summary>
    /// The loop ends when ReadLine returns null at the end of input; an exception from any command
    /// is printed together with the usage text instead of ending the run, and the state is printed
    /// after every line either way.
    /// </summary>
    static void Main(string[] args)
    {
        // With no argument, FirstOrDefault gives null and JustMovement stays; any other name than
        // PlayerMovement or PlayerMove also ends in the JustMovement branch of BuildGame.
        Rider = args.FirstOrDefault() ?? Rider;
        Open(0);
        // Start methods are sent only by Engine.Frame, so one frame runs before the first print to
        // show the menu as its scripts set it up.
        Engine.Frame();
        Console.WriteLine(Usage);
        Print();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                Apply(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + "\n" + Usage);
            }
            Print();
        }
    }

    public static void Open(int scene)
    {
        // Because the table is set here, SceneManager's own loads, by index or by the name
        // SnowBoarding, reach the same builders; SceneManager.Open clears the old scene before
        // calling a builder.
        SceneManager.scenes = new (string, Action)[] { ("Menu", BuildMenu), ("SnowBoarding", BuildGame) };
        SceneManager.Open(scene);
    }

    /// <summary>Applies one typed command, then runs one frame ("run N": N frames).</summary>
    public static void Apply(string line)
    {
        // Extra spaces are dropped; an empty line leaves w empty, so w[0] throws and Main reports
        // it.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        switch (w[0])
        {
            case "run":
                // A run command changes no input, only the frame count, so "run 0" runs no frame
                // at all.
                frames = int.Parse(w[1]);
                break;
            case "down":
            case "up":
                // A held key stays held across frames until an up command, while its one-frame
                // down or up flag clears at the end of the next frame.
                Input.Press(Enum.Parse<KeyCode>(w[1]), w[0] == "down");
                break;
            case "tilt":
                // Only x is set, and the tilt stays in place until another tilt command changes
                // it.
                Input.acceleration = new Vector3(Number(w[1]), 0, 0);
                break;
            case "touch":
                // Each touch lasts one frame because Input.EndFrame clears the list, so a swipe
                // needs a Began command and an Ended command, each of which runs its own frame.
                Input.AddTouch(new Touch { phase = Enum.Parse<TouchPhase>(w[1]), position = new Vector3(Number(w[2]), Number(w[3]), 0) });
                break;
            case "hit":
                Hit(w[1]);
                break;
            case "click":
                string[] target = w[1].Split('.');
                // This finds the first active MonoBehaviour whose type name matches and calls its
                // public method with the remaining words parsed as floats; First throws if no such
                // script is active.
                Component script = Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<Component>().First(c => c.GetType().Name == target[0]);
                // With DoNotWrapExceptions, an exception thrown by the called method reaches Main
                // with its own message rather than wrapped.
                script.GetType().GetMethod(target[1]).Invoke(script, BindingFlags.DoNotWrapExceptions, null, w.Skip(2).Select(a => (object)Number(a)).ToArray(), null);
                break;
            default:
                throw new ArgumentException("unknown command: " + line);
        }
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// With InvariantCulture, "0.5" parses as one half whatever the machine's locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>The rider touches a new track piece; a coin is entered as a trigger.</summary>
    static void Hit(string piece)
    {
        GameObject rider = GameObject.FindGameObjectWithTag("Player");
        // Stone is given the tag " Stone" with a leading space, and Ramp the tag Inclined; the
        // other pieces use their own names as tags.
        GameObject obj = new GameObject(piece) { tag = piece == "Stone" ? " Stone" : piece == "Ramp" ? "Inclined" : piece };
        obj.transform.position = rider.transform.position;
        if (piece == "Coin")
        {
            Collider trigger = obj.AddComponent<Collider>();
            trigger.isTrigger = true;
            // The coin's CoinScript starts disabled, so its Update does not remove the coin until
            // it is enabled.
            obj.AddComponent<CoinScript>().enabled = false;
            rider.SendMessage("OnTriggerEnter", trigger);
            return;
        }
        if (piece == "Tree")
        {
            obj.AddComponent<CapsuleCollider>();
        }
        else if (piece == "Stone")
        {
            obj.AddComponent<MeshCollider>();
        }
        else
        {
            obj.AddComponent<BoxCollider>();
        }
        // Every component on the rider receives the hit, and Send skips any component that lacks
        // the method.
        rider.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = obj });
    }

    static void Print()
    {
        Console.WriteLine("scene " + SceneManager.scenes[Application.loadedLevel].name);
        GameObject rider = GameObject.FindGameObjectWithTag("Player");
        if (rider)
        {
            // GetComponent returns the first MonoBehaviour added, which is the rider script from
            // BuildGame, since Animator, Animation and AudioSource are plain components here.
            MonoBehaviour script = rider.GetComponent<MonoBehaviour>();
            // The chosen script needs a field named speed, public or private, for GetField to
            // find.
            object speed = script.GetType().GetField("speed", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(script);
            Console.WriteLine($"rider at {rider.transform.position}, rotation {rider.transform.rotation.eulerAngles}, speed {speed}"
                + (GameObject.Find("SnowSpray") ? ", snow spray" : string.Empty)
                + (rider.GetComponent<Animation>().clip is string clip ? ", animation " + clip : string.Empty));
        }
        string sounds = string.Empty;
        foreach (Component c in Object.FindObjectsOfType(typeof(Component)))
        {
            if (c is Text text)
            {
                Console.WriteLine($"  {c.gameObject.name}: \"{text.text}\"");
            }
            else if (c is Image image)
            {
                Console.WriteLine($"  {c.gameObject.name}: [{image.sprite?.name}]");
            }
            else if (c is Slider slider)
            {
                Console.WriteLine($"  {c.gameObject.name}: slider {slider.value}");
            }
            else if (c is AudioSource audio && audio.isPlaying)
            {
                // plays counts every Play call, so a sound started twice shows "played 2".
                sounds += $" {c.gameObject.name} (played {audio.plays})";
            }
        }
        Console.WriteLine("sounds:" + sounds);
    }

    /// <summary>A new object of the scene being built, carrying a T.</summary>
    static GameObject Place<T>(string name, bool active = true, string tag = "Untagged") where T : Component, new()
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.AddComponent<T>();
        obj.SetActive(active);
        return obj;
    }

    static void BuildMenu()
    {
        // The fields below are set after AddComponent, which sends Awake at once, so only
        // MenuScript's Start, sent in the first frame, sees them.
        MenuScript menu = Place<AudioSource>("Menu").AddComponent<MenuScript>();
        new GameObject("MenuObjects");
        new GameObject("Plane001");
        menu.Play = Place<Image>("Play");
        menu.MusicButt = Place<Image>("MusicButton");
        menu.SoundButt = Place<Image>("SoundButton");
        // Inactive objects are skipped by Find, by FindObjectsOfType and by the frame loop until
        // they are activated.
        menu.SettingsPopup = Place<Animation>("SettingsPopup", false);
        menu.SettingsPopup.AddComponent<Image>();
        menu.LoadingSceneObj = Place<Image>("LoadingScreen", false);
        menu.slider = menu.LoadingSceneObj.AddComponent<Slider>();
        menu.Title2Sound = Place<AudioSource>("Title2Sound");
        // The sprite names are what Print shows for an Image.
        menu.SoundOn = new Sprite { name = "SoundOn" };
        menu.SoundOff = new Sprite { name = "SoundOff" };
        menu.MusicOn = new Sprite { name = "MusicOn" };
        menu.MusicOff = new Sprite { name = "MusicOff" };
    }

    static void BuildGame()
    {
        Place<AudioSource>("SoundTrack");
        Place<AudioSource>("TileManager");
        new GameObject("Canvas") { tag = "Canavas" };
        // The AudioSource is added before CameraController, so ClickSound's
        // GetComponent<AudioSource> reaches this click sound.
        Place<AudioSource>("Main Camera", true, "MainCamera").AddComponent<CameraController>();
        // The Player tag is what Hit and Print search for.
        GameObject rider = Place<CharacterController>("Rider", true, "Player");
        rider.AddComponent<Animator>();
        rider.AddComponent<Animation>();
        rider.AddComponent<AudioSource>();
        // The PlayerMovement and PlayerMove riders get no score script, texts or buttons; only the
        // JustMovement branch builds the full game interface.
        if (Rider == "PlayerMovement")
        {
            rider.AddComponent<PlayerMovement>().text = Place<Text>("Grounded").GetComponent<Text>();
            return;
        }
        if (Rider == "PlayerMove")
        {
            rider.AddComponent<PlayerMove>();
            return;
        }
        JustMovement move = rider.AddComponent<JustMovement>();
        ScoreConCopy score = rider.AddComponent<ScoreConCopy>();
        // ScoreMSG is made outside the scene, as a prefab, and the stunt popups appear as its
        // clones, named ScoreMSG(Clone).
        move.ScoreMSG = score.ScoreMSG = new GameObject("ScoreMSG", false);
        move.ScoreMSG.AddComponent<Text>();
        // Print reports snow spray whenever an active object named SnowSpray exists.
        move.SnowParticleSys = new GameObject("SnowSpray");
        move.SpeedText = Place<Text>("Speed").GetComponent<Text>();
        score.JustScore = Place<Text>("JustScore").GetComponent<Text>();
        score.CoinsText = Place<Text>("Coins").GetComponent<Text>();
        Place<Image>("Pause");
        score.SettingsPopup = Place<Image>("PausePopup", false);
        // The five RestartMenu objects are built active, yet the tests expect none to be found
        // once a run has started.
        Place<Text>("FailedUs", true, "RestartMenu");
        Place<Text>("High Score", true, "RestartMenu");
        score.CoinContinue = Place<Image>("CoinContinue", true, "RestartMenu");
        score.AdContinue = Place<Image>("AdContinue", true, "RestartMenu");
        Place<Image>("Restart", true, "RestartMenu");
        Place<Image>("MainMenu", true, "RestartMenu");
    }
}
