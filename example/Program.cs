// The start: plays the Unity host's part. It builds the game's two scenes, as the editor would have joined them, and
// drives frames from commands read one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Action = ButtonController.ButtonActions;

/// <summary>
/// FrameSeconds is the length of every frame the program drives. A move, click or key runs one
/// frame of it, and "run s" runs round(s / 0.02) frames, so "run 1" runs 50 frames and "run 2.1"
/// runs 105.
/// </summary>
public static class Program
{
    const float FrameSeconds = 0.02f;
    /// <summary>
    /// These are the only names spawn accepts. The spawned object is named with "(Clone)" added, so
    /// "PrefabFatZombie" becomes "PrefabFatZombie(Clone)".
    /// </summary>
    static readonly string[] Prefabs = { "PrefabFatZombie", "PrefabFemaleZombie", "PrefabMaleZombie" };

    public static void Main()
    {
        // The scenes must be registered before Load, because Load finds a scene by its name in the
        // build list. levelSelectionScene is added first, so Application.loadedLevel 0 names it.
        AddScenes();
        Host.Load("levelSelectionScene");
        string line;
        // The loop ends when input runs out and ReadLine returns null.
        while ((line = Console.ReadLine()) != null)
        {
            // Only two kinds of failure are caught: FormatException from a word that is not a
            // number, and IndexOutOfRangeException from a missing argument. Any other exception
            // leaves Main.
            try { Run(line); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("error: bad arguments: " + line); }
        }
    }

    public static void AddScenes()
    {
        Host.AddScene("levelSelectionScene", () => new GameObject("LevelSelection").AddComponent<LevelSelection>());
        // The builder runs on every load of GameScene. Load clears the old objects first, so a
        // restart gets fresh waypoints, people and menus.
        Host.AddScene("GameScene", BuildGameScene);
    }

    /// <summary>Zombies come in from escape points at x -40 (gate 1) and 40 (gate 2), pass the gate's two waypoints, off
    /// to one side, and head for the people in the middle of the park.</summary>
    static void BuildGameScene()
    {
        var player = Place("Player", 0, -20);
        player.AddComponent<FPSInputController>();
        var gui = new GameObject("GUIGameScene");
        var scene = gui.AddComponent<GUIGameScene>();
        scene.player = player;
        scene.PosCamera = new GameObject("PosCamera");
        // The buttons stack down in tuple order. The first button sits at design y 360, the second
        // at 260 and the third at 160. The third item of each tuple goes into SceneNameOrURL.
        scene.GamePausedMenu = Menu("GamePausedMenu", gui, ("Resume", Action.ResumeGame, "resumeBtn"),
            ("Restart", Action.CallFuntion, "RestartBtn"), ("Main menu", Action.CallFuntion, "MainMenuBtn"));
        scene.GameOverMenu = Menu("GameOverMenu", gui, ("Restart", Action.CallFuntion, "RestartBtn"),
            ("Main menu", Action.CallFuntion, "MainMenuBtn"));
        scene.LevelCompleteMenu = Menu("LevelCompleteMenu", gui, ("Next", Action.CallFuntion, "NextBtn"),
            ("Main menu", Action.CallFuntion, "MainMenuBtn"));
        for (int gate = 1; gate <= 2; gate++)
        {
            int side = gate == 1 ? -1 : 1;
            // Escape points sit at x = side * 40 and z = -2, 0, 2, so escapeG1P1 is at (-40, 0,
            // -2) and escapeG2P3 is at (40, 0, 2).
            for (int point = 1; point <= 3; point++) Place("escapeG" + gate + "P" + point, side * 40, (point - 2) * 2);
            for (int waypoint = 1; waypoint <= 2; waypoint++)
            {
                // x is side * 24 for W1 and side * 16 for W2, and z is -side * 6. Gate 1's
                // waypoints are (-24, 0, 6) and (-16, 0, 6); gate 2's are (24, 0, -6) and (16, 0,
                // -6).
                var collider = Place("Gate" + gate + "W" + waypoint, side * (32 - 8 * waypoint), -side * 6).AddComponent<Collider>();
                collider.isTrigger = true;
                // With a radius of 1, a zombie's 0.5 trigger meets a waypoint once their centres
                // are closer than 1.5.
                collider.radius = 1;
            }
        }
        for (int person = 1; person <= 3; person++)
        {
            // The people stand at x 0 and z -4, 0 and 4.
            var character = Place("Person" + person, 0, (person - 2) * 4);
            character.tag = "parkCharacters";
            character.AddComponent<Collider>();
        }
    }

    static GameObject Place(string name, float x, float z)
    {
        var placed = new GameObject(name);
        placed.transform.position = new Vector3(x, 0, z);
        return placed;
    }

    /// <summary>An inactive menu whose buttons, 200x80 design pixels, stand one under another and message GUIGameScene.</summary>
    static GameObject Menu(string name, GameObject gui, params (string label, Action action, string method)[] buttons)
    {
        var menu = new GameObject(name);
        for (int i = 0; i < buttons.Length; i++)
        {
            var button = new GameObject(buttons[i].label).AddComponent<ButtonController>();
            button.transform.parent = menu.transform;
            button.action = buttons[i].action;
            // doAdditionalWork is set only on Resume buttons.
            button.doAdditionalWork = buttons[i].action == Action.ResumeGame;
            button.ClassReference = gui;
            button.SceneNameOrURL = buttons[i].method;
            button.scale = new Rect(380, 360 - 100 * i, 200, 80);
        }
        // Deactivating the menu also hides its buttons, because activeInHierarchy follows the
        // parent. Their scripts get no Start, Update or OnGUI until the menu is shown.
        menu.SetActive(false);
        return menu;
    }

    /// <summary>Runs one command; move, click and key take effect in one frame.</summary>
    public static void Run(string line)
    {
        // A blank or all-space line leaves no words and does nothing.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // The invariant culture makes "0.5" parse the same way whatever the machine's locale is.
        float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
        // rest is every word after the command, joined by single spaces. It serves as the scene
        // name and the key name.
        string rest = string.Join(' ', words.Skip(1));
        switch (words[0])
        {
            case "load":
                // This load takes effect at once and runs no frame, unlike Application.LoadLevel,
                // which waits for the end of a frame.
                if (!Host.Load(rest)) Console.WriteLine("error: no scene " + rest);
                break;
            case "move":
                Host.Move(Number(1), Number(2));
                Host.Frame(FrameSeconds);
                break;
            case "click":
                // Host clears the click flag at the end of the frame, so a click acts in this one
                // frame only.
                Host.Click(Number(1), Number(2));
                Host.Frame(FrameSeconds);
                break;
            case "key":
                if (!Enum.TryParse(rest, out KeyCode key)) { Console.WriteLine("error: no key " + rest); break; }
                Host.Press(key);
                Host.Frame(FrameSeconds);
                break;
            case "spawn":
                // Find sees only active objects. A spawn with one argument throws on words[2], and
                // Main reports that as bad arguments.
                var point = GameObject.Find(words[2]);
                if (!Prefabs.Contains(words[1]) || point == null) { Console.WriteLine("error: no prefab or point " + rest); break; }
                // No frame runs here, so the new script's Start waits for the next frame.
                var zombie = new GameObject(words[1] + "(Clone)") { tag = "zombie" };
                zombie.transform.position = point.transform.position;
                zombie.AddComponent<zombies_script>();
                zombie.AddComponent<Animation>();
                zombie.AddComponent<Rigidbody>();
                zombie.AddComponent<Collider>().isTrigger = true;
                break;
            case "shoot":
                var zombies = Zombies();
                // n counts from 1 in creation order. It includes inactive zombies and is
                // truncated, so "1.9" picks zombie 1.
                int n = (int)Number(1);
                if (n < 1 || n > zombies.Length) { Console.WriteLine("error: no zombie " + n); break; }
                // The bullet sits at distance 0 inside the zombie's 0.5 trigger, so the frame's
                // overlap check sends both objects an enter. Deactivating the bullet afterwards
                // keeps it out of later checks.
                var bullet = new GameObject("Bullet") { tag = "Bullet" };
                bullet.transform.position = zombies[n - 1].transform.position;
                bullet.AddComponent<Collider>().radius = 0.1f;
                Host.Frame(FrameSeconds);
                bullet.SetActive(false);
                break;
            case "run":
                // A zero or negative time runs no frames.
                for (int frame = (int)Math.Round(Number(1) / FrameSeconds); frame > 0; frame--) Host.Frame(FrameSeconds);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("error: unknown command " + words[0]);
                break;
        }
    }

    static GameObject[] Zombies() => Host.Objects.Where(o => o.tag == "zombie").ToArray();

    static void Show()
    {
        Console.WriteLine($"scene {Host.Scene}, level {LevelSelection.levelSelected}");
        Console.WriteLine($"menu {GUIGameScene.menu}, kills {GUIGameScene.killCount}, dialog {GUIGameScene.dialogShow}, " +
            $"timeScale {Time.timeScale}, audio paused {AudioListener.pause}");
        Console.WriteLine("active menus: " + string.Join(", ", Host.Objects.Where(o => o.name.EndsWith("Menu") && o.activeInHierarchy).Select(o => o.name)));
        // Only enabled GUI textures on active objects are listed, with their pixel rects from the
        // top-left.
        foreach (var texture in Host.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<GUITexture>()).Where(t => t != null && t.enabled))
            Console.WriteLine($"button {texture.name} {Host.ScreenRect(texture)}");
        var zombies = Zombies();
        for (int i = 0; i < zombies.Length; i++)
            Console.WriteLine($"zombie {i + 1} {zombies[i].name} {zombies[i].transform.position} {zombies[i].GetComponent<Animation>().playing}");
        Console.WriteLine("LevelCleared " + PlayerPrefs.GetInt("LevelCleared", 0));
        Console.WriteLine("drawn:");
        // Drawn holds only the last frame's OnGUI output, because each frame clears it before
        // OnGUI.
        foreach (var drawn in Host.Drawn) Console.WriteLine("  " + drawn);
    }
}
