// The console host: it does what Unity's player and this game's scenes would do. It builds the scenes from the
// scripts, plays them from typed commands and prints what is on screen after each command.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    static Host()
    {
        Engine.scenes["Start"] = () =>
        {
            var menu = new GameObject("Menu");
            var start = menu.AddComponent<StartGame>();
            start.button1 = Button("Quit");
            start.button2 = Button("Play");
            var screens = menu.AddComponent<Credits_HowTo>();
            screens.button1 = Button("Credits");
            screens.button2 = Button("HowTo");
        };
        Engine.scenes["Credits"] = Engine.scenes["HowTo"] = () => new GameObject("Menu").AddComponent<Home>().button = Button("Home");
        Engine.scenes["GameOver"] = () =>
        {
            var end = new GameObject("Menu").AddComponent<EndGame>();
            end.textMesh = Text("Total");
            end.button1 = Button("Quit");
            end.button2 = Button("Play");
        };
        Engine.scenes["Level1"] = Level1;
    }

    // The player starts at x -20 on the ground; left of it lie the extra time, a point and the rain cloud over
    // a platform, right of it the obstacles fall on x 0 to 1110.
    static void Level1()
    {
        new GameObject("Camera").AddComponent<Camera>().transform.position = new Vector3(-20, 1, -10);
        Box("Platform", -40, -1, 80, 2, false).tag = "Platform";
        Box("Ground", 565, -1, 1130, 2, false);
        var player = Box("Player", -20, 0.5f, 1, 1, false);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Renderer>();
        player.AddComponent<Score>().textMesh = Text("Score");
        Box("ExtraTime", -23, 0.5f, 1, 1, true).AddComponent<ExtraTime>();
        Box("Point", -27, 0.5f, 1, 1, true).tag = "Point";
        var timer = Text("Countdown").gameObject.AddComponent<Timer>();
        timer.countdownText = timer.GetComponent<TextMeshProUGUI>();
        timer.coinAudio = Sound("CoinSound");
        timer.dieAudio = Sound("DieSound");
        timer.movementScript = player.AddComponent<Movement>();
        timer.movementScript.jumpAudio = Sound("JumpSound");
        var level = Text("Level").gameObject;
        level.AddComponent<LevelCount>().LevelText = level.GetComponent<TextMeshProUGUI>();
        level.AddComponent<OnTop>();
        var rain = new GameObject("RainSpawn").AddComponent<RainSpawn>();
        rain.spawnInterval = 0.2f;
        rain.cloud = new GameObject("Cloud");
        rain.cloud.transform.position = new Vector3(-40, 8, 0);
        rain.rainDropPrefab = Prefab(Box("Raindrop", 0, 0, 1, 1, true));
        rain.rainDropPrefab.AddComponent<Rigidbody2D>();
        rain.rainDropPrefab.AddComponent<Rain>().sceneToLoad = "GameOver";
        var spawner = new GameObject("PointSpawner").AddComponent<PointSpawner>();
        spawner.transform.position = new Vector3(0, 20, 0);
        spawner.spawnRate = 50;
        spawner.obstaclePrefab = Prefab(Box("Obstacle", 0, 0, 30, 1, true));
        spawner.obstaclePrefab.AddComponent<Obstacle>();
    }

    static GameObject Box(string name, float x, float y, float width, float height, bool trigger)
    {
        var box = new GameObject(name).AddComponent<Collider2D>();
        box.transform.position = new Vector3(x, y, 0);
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box.gameObject;
    }

    // A prefab stays out of the scene; Instantiate puts copies of it in.
    static GameObject Prefab(GameObject prefab)
    {
        Engine.objects.Remove(prefab);
        prefab.tag = prefab.name;
        return prefab;
    }

    static TextMeshProUGUI Text(string name) => new GameObject(name).AddComponent<TextMeshProUGUI>();

    static Button Button(string name) => new GameObject(name).AddComponent<Button>();

    static AudioSource Sound(string name) => new GameObject(name).AddComponent<AudioSource>();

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
        SceneManager.LoadScene(scene);
        return Do("wait 0.04");
    }

    // Runs one command and the frames it takes, then tells what is on screen.
    public static string Do(string command)
    {
        var words = command.Split(' ');
        var frames = 1;
        switch (words[0])
        {
            case "click":
                Engine.objects.Find(o => o.name == words[1])?.GetComponent<Button>()?.onClick.Invoke();
                frames = 2;
                break;
            case "left":
            case "stop":
            case "right":
                Input.axis = Array.IndexOf(new[] { "left", "stop", "right" }, words[0]) - 1;
                break;
            case "jump":
                Input.down = "Jump";
                break;
            case "wait":
                frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime);
                break;
        }
        for (var i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
        var line = Engine.scene;
        foreach (var o in Engine.objects)
        {
            var text = o.GetComponent<TextMeshProUGUI>();
            line += text == null ? "" : " | " + o.name + ": " + text.text + (text.canvas.sortingLayerName == null ? "" : $" (on top: {text.canvas.sortingLayerName} {text.canvas.sortingOrder})");
            line += o.GetComponent<Button>() == null ? "" : " | [" + o.name + "]";
        }
        line += GameObject.FindGameObjectWithTag("Player") is GameObject player ? " | Player " + player.transform.position : "";
        line += string.Concat(AudioSource.played.Select(s => " | sound: " + s));
        AudioSource.played.Clear();
        return line;
    }
}
