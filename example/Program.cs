// The host's part: what the engine would do around the game's scripts. It lays out the scenes with
// their objects, tags and wired fields, runs frames from typed keys and prints what the screen shows.
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>
    /// Frames advance only when a line is typed. The loop stops once Application.Quit has been
    /// called or input ends, and it prints the screen before the first line and after each one.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            Run(line);
            Console.WriteLine(Screen());
        }
    }

    // The build list: the menu, five levels and the final screen; the menu loads first.
    public static void Start()
    {
        // Clearing first lets Start be called again, as the tests do between cases, without
        // appending a second build list.
        Engine.Scenes.Clear();
        Engine.Scenes.Add(("Menu", Menu));
        for (int n = 1; n <= 5; n++)
        {
            // The copy gives each lambda its own value; capturing n directly would make every
            // level scene see the loop's final value, 6. The build indices are therefore Menu 0,
            // Level 1 to Level 5 at 1 to 5, and Final Screen 6.
            int level = n;
            Engine.Scenes.Add(("Level " + level, () => Level(level)));
        }
        Engine.Scenes.Add(("Final Screen", Final));
        Engine.Load(0);
    }

    // "KEYS... [N]" holds the keys for N frames, pressed on the first; "click NAME" presses a menu button.
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A click reaches the first active MainMenu and calls its public method of that name
        // through reflection; an unknown name does nothing. It then runs one keyless frame, so a
        // scene load the method requested takes effect at that frame's end.
        if (words.Length == 2 && words[0] == "click")
        {
            var menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
            if (menu != null)
            {
                typeof(MainMenu).GetMethod(words[1])?.Invoke(menu, null);
            }
            Engine.Frame(new string[0], false);
            return;
        }
        // Only a numeric last word sets the count, and every numeric word is dropped from the
        // keys. So "d 3" holds d for three frames, "10" runs ten keyless frames, and an empty line
        // runs one keyless frame.
        int frames = words.Length > 0 && int.TryParse(words[^1], out int n) ? n : 1;
        var keys = words.Where(w => !int.TryParse(w, out _)).ToArray();
        for (int i = 0; i < frames; i++)
        {
            // Only the first frame reports the keys as newly pressed, so key-down handling fires
            // once per typed line.
            Engine.Frame(keys, i == 0);
        }
    }

    public static string Screen()
    {
        var lines = new List<string>
        {
            $"{SceneManager.GetActiveScene().name} | cursor {(Cursor.visible ? "shown" : "hidden")}, {Cursor.lockState} | time scale {Time.timeScale}"
        };
        foreach (var o in Engine.Objects.Where(o => o.activeSelf))
        {
            var p = o.transform.position;
            lines.Add($"  {o.name} ({p.x:0.##}, {p.y:0.##}, {p.z:0.##}) {o.GetComponent<TMP_Text>()?.text}");
        }
        return string.Join("\n", lines);
    }

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static T Text<T>(string name) where T : Component, new()
    {
        var o = Make(name);
        o.AddComponent<TextMeshProUGUI>();
        return o.AddComponent<T>();
    }

    static SaveManager Managers(out GameManager game)
    {
        var o = Make("Game Manager");
        var save = o.AddComponent<SaveManager>();
        game = o.AddComponent<GameManager>();
        save.GameManager = game;
        game.saveManager = save;
        return save;
    }

    static void Menu()
    {
        var save = Managers(out _);
        Make("Main Menu").AddComponent<MainMenu>();
        Text<MenuScore>("Menu Score").saveManager = save;
    }

    // Level n: a track 10 wide, n obstacles on the player's line 20 apart, the end 20 beyond them.
    static void Level(int n)
    {
        Managers(out var game);
        game.completeLevelUI = Make("Level Complete");
        game.completeLevelUI.SetActive(false);
        // The ground spans x from -5 to 5 and z from -25 to 225, with its top at y 0.5, where the
        // player (height 1, centred at y 1) rests. The player drops off once |x| reaches 5.5, half
        // the summed widths 1 and 10.
        Make("Ground", 0, 0, 100).AddComponent<Collider>().size = new Vector3(10, 1, 250);
        var player = Make("Player", 0, 1, 0, "Player");
        var move = player.AddComponent<PlayerMvmnt>();
        move.rb = player.AddComponent<Rigidbody>();
        move.speed = 0f; // held still until the tutorial starts it
        player.AddComponent<Collider>();
        player.AddComponent<PlayerCollision>().Movement = move;
        var camera = Make("Camera").AddComponent<FollowPlayer>();
        camera.player = player.transform;
        camera.offset = new Vector3(0, 2, -5);
        Text<Score>("Score").gameManager = game;
        var fractured = Make("Fractured Obstacle");
        fractured.SetActive(false);
        for (int i = 1; i <= n; i++)
        {
            // For n 1 the only obstacle is at z 20 and the end at z 40; for n 5 the last obstacle
            // is at z 100 and the end at z 120, still over the ground.
            var obstacle = Make("Obstacle " + i, 0, 1, 20 * i, "Obstacle");
            obstacle.AddComponent<Collider>();
            var pieces = obstacle.AddComponent<shatter>();
            pieces.fracturedObstacle = fractured;
            pieces.gameManager = game;
        }
        var end = Make("End", 0, 1, 20 * n + 20);
        var trigger = end.AddComponent<Collider>();
        trigger.isTrigger = true;
        trigger.size = new Vector3(10, 4, 10);
        end.AddComponent<EndTrigger>().gameManager = game;
        var tutorial = Make("Tutorial").AddComponent<TutorialManager>();
        tutorial.movement = move;
        tutorial.popUps = new[] { Make("Pop-up 1"), Make("Pop-up 2"), Make("Pop-up 3") };
    }

    static void Final()
    {
        Text<FinalScreen>("Final Score").saveManager = Make("Save Manager").AddComponent<SaveManager>();
    }
}
