// The console host, in Unity's player's place: builds the scenes, plays typed commands, prints the screen.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Each entry builds the objects for one scene. Engine.Frame runs the entry when a load is
    /// pending, after it clears the old scene, and then sends Awake and OnEnable to what was built.
    /// </summary>
    static Host()
    {
        Engine.scenes["Start"] = () =>
        {
            var start = Add<StartGame>("Menu");
            start.button1 = Add<Button>("Quit");
            start.button2 = Add<Button>("Play");
            // Credits_HowTo sits on the same Menu object as StartGame, so the Start screen offers
            // four buttons.
            var screens = start.gameObject.AddComponent<Credits_HowTo>();
            screens.button1 = Add<Button>("Credits");
            screens.button2 = Add<Button>("HowTo");
        };
        Engine.scenes["Credits"] = Engine.scenes["HowTo"] = () => Add<Home>("Menu").button = Add<Button>("Home");
        Engine.scenes["GameOver"] = () =>
        {
            var end = Add<EndGame>("Menu");
            end.textMesh = Add<TextMeshProUGUI>("Total");
            end.button1 = Add<Button>("Quit");
            end.button2 = Add<Button>("Play");
        };
        Engine.scenes["Level1"] = Level1;
    }

    // Left of the player: extra time, a point, rain; right: obstacles.
    static void Level1()
    {
        Box("Camera", -20, 1).AddComponent<Camera>();
        // The platform spans x -80 to 0 with its top at y 0, and the ground carries on from x 0 to
        // 1130.
        Box("Platform", -40, -1, 80, 2);
        Box("Ground", 565, -1, 1130, 2).tag = "Untagged";
        // A 1×1 box at y 0.5 rests on the platform's top: a landing sets y to -1 + (1 + 2) / 2 =
        // 0.5.
        var player = Box("Player", -20, 0.5f, 1);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Renderer>();
        player.AddComponent<Score>().textMesh = Add<TextMeshProUGUI>("Score");
        Box("ExtraTime", -23, 0.5f, 1, 1, true).AddComponent<ExtraTime>();
        Box("Point", -27, 0.5f, 1, 1, true);
        var timer = Add<Timer>("Countdown");
        timer.countdownText = timer.gameObject.AddComponent<TextMeshProUGUI>();
        timer.coinAudio = Add<AudioSource>("CoinSound");
        timer.dieAudio = Add<AudioSource>("DieSound");
        timer.movementScript = player.AddComponent<Movement>();
        timer.movementScript.jumpAudio = Add<AudioSource>("JumpSound");
        var level = Add<LevelCount>("Level");
        level.LevelText = level.gameObject.AddComponent<TextMeshProUGUI>();
        level.gameObject.AddComponent<OnTop>();
        var rain = Add<RainSpawn>("RainSpawn");
        rain.spawnInterval = 0.2f;
        rain.cloud = Box("Cloud", -40, 8);
        // Prefabs are built like live objects so that they get their collider and components. They
        // are then taken out of Engine.objects below, before Frame sends Awake, so they never run
        // and serve only as Instantiate sources.
        rain.rainDropPrefab = Box("Raindrop", 0, 0, 1, 1, true);
        rain.rainDropPrefab.AddComponent<Rigidbody2D>();
        rain.rainDropPrefab.AddComponent<Rain>().sceneToLoad = "GameOver";
        var spawner = Box("PointSpawner", 0, 20).AddComponent<PointSpawner>();
        spawner.spawnRate = 50;
        spawner.obstaclePrefab = Box("Obstacle", 0, 0, 30, 1, true);
        spawner.obstaclePrefab.AddComponent<Obstacle>();
        Engine.objects.RemoveAll(o => o.name is "Raindrop" or "Obstacle");
    }

    /// <summary>
    /// A width of zero, the default, gives no collider, so the camera, cloud and spawner are points
    /// that nothing overlaps.
    /// </summary>
    static GameObject Box(string name, float x, float y, float width = 0, float height = 1, bool trigger = false)
    {
        // Every box is tagged with its own name, which is how FindGameObjectWithTag("Player")
        // reaches the player.
        var box = new GameObject(name) { tag = name };
        box.transform.position = new Vector3(x, y, 0);
        if (width > 0)
        {
            var collider = box.AddComponent<Collider2D>();
            collider.size = new Vector2(width, height);
            collider.isTrigger = trigger;
        }
        return box;
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    public static void Main()
    {
        Console.WriteLine(Open("Start"));
        string command;
        while (!Application.hasQuit && (command = Console.ReadLine()) != null)
        {
            Console.WriteLine(Do(command));
        }
    }

    public static string Open(string scene)
    {
        // LoadScene only marks the scene as pending. The wait's two frames (0.04 / 0.02) build the
        // scene at the end of the first frame and run Start and Update in the second.
        SceneManager.LoadScene(scene);
        Input.axis = 0;
        return Do("wait 0.04");
    }

    // A click runs two frames: a scene loads, then starts.
    public static string Do(string command)
    {
        var words = command.Split(' ');
        // For example, "wait 0.5" runs Math.Round(0.5 / 0.02) = 25 frames. The invariant culture
        // makes the dot the decimal separator on every machine.
        var frames = words[0] == "click" ? 2 : words[0] == "wait" ? (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime) : 1;
        // The axis persists between commands, so after "right" the player keeps walking through
        // later waits until "left" or "stop".
        Input.axis = words[0] switch { "left" => -1, "right" => 1, "stop" => 0, _ => Input.axis };
        // The jump button reads as pressed only during the single frame of a jump command, and any
        // other command clears it.
        Input.down = words[0] == "jump" ? "Jump" : null;
        // An unknown name, or an object without a Button, clicks nothing, yet the two frames still
        // run.
        Engine.objects.Find(o => words[0] == "click" && o.name == words[1])?.GetComponent<Button>()?.onClick.Invoke();
        for (var i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
        var line = Engine.scene;
        foreach (var o in Engine.objects)
        {
            var text = o.GetComponent<TextMeshProUGUI>();
            line += text == null ? "" : $" | {o.name}: {text.text}" + (text.canvas.sortingLayerName is string layer ? $" ({layer} {text.canvas.sortingOrder})" : "");
            line += o.GetComponent<Button>() == null ? "" : $" | [{o.name}]";
            line += o.tag == "Player" ? " | Player " + o.transform.position : "";
        }
        line += string.Concat(AudioSource.played.Select(sound => " | sound: " + sound));
        // Cleared so that each line reports only the sounds of its own frames.
        AudioSource.played.Clear();
        return line;
    }
}
