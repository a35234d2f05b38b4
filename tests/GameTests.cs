/*
 * xUnit tests drive the example's scenes through Program.Run, exactly as typed command lines
 * would. They then check Host's scene and drawn list, the game scripts' statics, Time and
 * PlayerPrefs. Host and the scripts keep their statics between tests, so the constructor resets
 * the screen and mouse, and each test begins by loading a scene. Play clicks a level's cell in the
 * selection grid and runs frames until GameScene's scripts have started. Press clicks the centre
 * of a named button's on-screen rect, and AddButton adds ButtonController objects to the loaded
 * game scene.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Actions = ButtonController.ButtonActions;

// The scripts' statics are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the example's scenes through its commands, as a user at the start does.</summary>
public class GameTests
{
    /// <summary>
    /// This runs once for the class, since AddScene appends to the build list on every call.
    /// </summary>
    static GameTests() => Program.AddScenes();

    public GameTests()
    {
        // The theories change the screen size. Moving the mouse to (-1, -1) also keeps a previous
        // test's pointer from hovering anything.
        Host.SetScreen(960, 640);
        Host.Move(-1, -1);
    }

    static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    /// <summary>Picks the level's cell in the level selection's grid and lets the game scene start.</summary>
    static GUIGameScene Play(int level)
    {
        Host.Load("levelSelectionScene");
        // The grid has four columns, with cells every 0.2 of the screen. Level 3 gives x (0.2 +
        // 0.4) * 960 = 576 and y 0.2 * 640 = 128. The two closing frames let the pending load
        // finish and the game scene's Start run.
        Run("run 0.02", FormattableString.Invariant(
            $"click {(0.2f + 0.2f * ((level - 1) % 4)) * Screen.width} {(0.2f + 0.2f * ((level - 1) / 4)) * Screen.height}"), "run 0.04");
        return Active("GUIGameScene").GetComponent<GUIGameScene>();
    }

    static GameObject Active(string name) => Host.Objects.First(o => o.name == name && o.activeInHierarchy);

    static bool IsActive(string name) => Host.Objects.Any(o => o.name == name && o.activeInHierarchy);

    static void Press(string button)
    {
        // The click goes to the rect's centre; rects count from the top-left, as Move expects.
        var rect = Host.ScreenRect(Active(button).GetComponent<GUITexture>());
        Run(FormattableString.Invariant($"click {rect.x + rect.width / 2} {rect.y + rect.height / 2}"));
    }

    static ButtonController AddButton(Actions action, float x, string target = null)
    {
        var button = new GameObject("Test button " + x).AddComponent<ButtonController>();
        button.action = action;
        button.SceneNameOrURL = target;
        button.ClassReference = Active("GUIGameScene");
        button.scale = new Rect(x, 0, 100, 100);
        return button;
    }

    /// <summary>
    /// Zombies are counted from 1 in creation order, inactive ones included, the same way the shoot
    /// command counts them.
    /// </summary>
    static GameObject Zombie(int n) => Host.Objects.Where(o => o.tag == "zombie").ElementAt(n - 1);

    static double Distance(Vector3 v) => Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);

    /// <summary>
    /// Console output is restored even when act throws.
    /// </summary>
    static string Printed(Action act)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { act(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// This counts the lines the Heyzap stub prints for each interstitial.
    /// </summary>
    static int Interstitials(Action act) => Printed(act).Split('\n').Count(line => line.StartsWith("interstitial shown"));

    [Fact]
    public void LevelSelectionDrawsTenLevelsAndTheClickedOneLoadsTheGame()
    {
        Host.Load("levelSelectionScene");
        Run("run 0.02");
        Assert.Equal(10, Host.Drawn.Count(line => line.StartsWith("Button")));
        // Level10's cell is 0.2 of 960 by 0.2 of 640, or 192 by 128. Its centre (384, 384) is
        // where the next click lands.
        Assert.Contains("Button (288, 320, 192, 128) \"Level10\"", Host.Drawn);
        Run("click 384 384");
        Assert.Equal(("GameScene", 10), (Host.Scene, LevelSelection.levelSelected));
    }

    [Fact]
    public void HudDrawsItsButtonsAndThePickedLevelsKillCount()
    {
        Play(3);
        // These are the draws of one OnGUI pass, in order. Level 3's total is 6 kills.
        Assert.Equal(new[]
        {
            "Button (768, 512, 105.6, 105.6) \"\" FIRE", "Button (864, 384, 86.4, 86.4) \"\" snipper_mode",
            "Button (844.8, 32, 96, 96) \"\" pause", "Label (9.6, 32, 200, 200) \"Killed : 0/6\"",
        }, Host.Drawn);
    }

    [Fact]
    public void PauseButtonPausesOnceWithOneAdAndResumeRunsAgain()
    {
        Play(1);
        // (890, 80) lies inside the pause button's rect (844.8, 32, 96, 96) from the HUD test. The
        // extra second checks that no second ad appears.
        Assert.Equal(1, Interstitials(() => Run("click 890 80", "run 1")));
        // At timeScale 0 each frame's deltaTime is 0, so Host's clock stands still and pending
        // Invoke calls wait.
        Assert.Equal((GUIGameScene.MenuOptions.pause, 0f, true), (GUIGameScene.menu, Time.timeScale, AudioListener.pause));
        Assert.True(IsActive("GamePausedMenu"));
        Assert.False(IsActive("Player"));

        Press("Resume");
        Assert.Equal((GUIGameScene.MenuOptions.hud, 1f, false), (GUIGameScene.menu, Time.timeScale, AudioListener.pause));
        Assert.False(IsActive("GamePausedMenu"));
        Assert.True(IsActive("Player"));
        // Escape pauses the game again, with one more ad.
        Assert.Equal(1, Interstitials(() => Run("key Escape", "run 0.04")));
    }

    [Fact]
    public void LevelCompletesTwoSecondsAfterTheLastKillAndNextLoadsTheNextLevel()
    {
        PlayerPrefs.SetInt("LevelCleared", 0);
        Play(1);
        // The zombies start at (-40, 0, -2) and (40, 0, 2). Both shots land, and "run 1.9" stays
        // short of the two seconds the menu waits for.
        Run("spawn PrefabFatZombie escapeG1P1", "spawn PrefabMaleZombie escapeG2P3", "run 0.5", "shoot 1", "shoot 2", "run 1.9");
        Assert.Equal((GUIGameScene.MenuOptions.levelComplete, 2), (GUIGameScene.menu, GUIGameScene.killCount));
        Assert.False(IsActive("LevelCompleteMenu"));
        Run("run 0.2");
        Assert.True(IsActive("LevelCompleteMenu"));
        Assert.Equal((0f, 1), (Time.timeScale, PlayerPrefs.GetInt("LevelCleared", 0)));
        // Save has written the value to the file beside the program.
        Assert.Contains("LevelCleared=1", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt")));

        Press("Next");
        // Two frames let the pending load finish and the new HUD draw. Level 2's total is 4.
        Run("run 0.04");
        Assert.Equal(2, LevelSelection.levelSelected);
        Assert.Contains("Label (9.6, 32, 200, 200) \"Killed : 0/4\"", Host.Drawn);
    }

    [Fact]
    public void GameIsOverTwoSecondsAfterAZombieReachesAPersonAndRestartStartsAfresh()
    {
        Play(1);
        // The zombie starts at (40, 0, 0) and has reached a person within 9 seconds. The game-over
        // menu then needs more than two further seconds.
        Run("spawn PrefabMaleZombie escapeG2P2", "run 9");
        Assert.Equal(GUIGameScene.MenuOptions.gameover, GUIGameScene.menu);
        Assert.False(IsActive("GameOverMenu"));
        Run("run 2.1");
        Assert.True(IsActive("GameOverMenu"));
        Assert.Equal(0f, Time.timeScale);

        Press("Restart");
        Run("run 0.04");
        Assert.Equal((GUIGameScene.MenuOptions.hud, false, 1f), (GUIGameScene.menu, GUIGameScene.casuality, Time.timeScale));
        // The restart's Load cleared every object, zombies included.
        Assert.DoesNotContain(Host.Objects, o => o.tag == "zombie");
    }

    [Fact]
    public void MainMenuShowsTheLoadingScreenThenTheLevelSelection()
    {
        Play(1);
        Run("key Escape", "run 0.04");
        Press("Main menu");
        Assert.Equal(new[] { "DrawTexture (0, 0, 960, 640) \"\" LoadingBg", "Label (240, 272, 480, 96) \"Loading...\"" }, Host.Drawn);
        Run("run 0.02");
        Assert.Equal("levelSelectionScene", Host.Scene);
        // Level1's cell centre is (192, 128), the point Play(1) clicks.
        Assert.Contains("Button (96, 64, 192, 128) \"Level1\"", Host.Drawn);
    }

    [Fact]
    public void ButtonsActOnRelease()
    {
        Play(1);
        AddButton(Actions.PauseGame, 0);
        AddButton(Actions.OpenURL, 200, "http://localhost/more");
        AddButton(Actions.LoadScene, 400, "levelSelectionScene");
        Run("run 0.02");
        // At a 640-pixel height a design pixel is one screen pixel, and design y 0 is the bottom.
        // The button at x 0 therefore covers (0, 540) to (100, 640), and y 590 is its middle.
        Run("click 50 590");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("open URL: http://localhost/more", Printed(() => Run("click 250 590")));
        Run("click 450 590");
        Assert.Equal("levelSelectionScene", Host.Scene);
    }

    [Fact]
    public void ZombieRunsToTheFirstWaypointWalksToTheSecondThenEatsAPerson()
    {
        Play(1);
        // Starting from (-40, 0, 0), Gate1W1 at (-24, 0, 6) is about 17.1 away. After 1 second at
        // 8 units a second the zombie has not arrived and plays no clip yet.
        Run("spawn PrefabFatZombie escapeG1P2", "run 1");
        var zombie = Zombie(1);
        Assert.Null(zombie.GetComponent<Animation>().playing);
        Run("run 1.5");
        Assert.Equal("walk", zombie.GetComponent<Animation>().playing);
        var walked = zombie.transform.position - Active("Gate1W2").transform.position;
        Run("run 0.5");
        // Half a second of walking brings it 2 units nearer Gate1W2, or 4 units a second.
        Assert.InRange(Distance(walked) - Distance(zombie.transform.position - Active("Gate1W2").transform.position), 1.99, 2.01);
        Run("run 8");
        Assert.Equal("eat2", zombie.GetComponent<Animation>().playing);
        Assert.Contains(GameObject.FindGameObjectsWithTag("parkCharacters"), p => p.transform.position == zombie.transform.position);
    }

    [Fact]
    public void ShotZombieCountsOneKillAndFallsSlowlyButAnEatingOneCountsNone()
    {
        Play(2);
        // Level 2 has two zombies. The first is shot one second after spawning, before it can
        // reach anyone.
        Run("spawn PrefabFemaleZombie escapeG1P1", "spawn PrefabFatZombie escapeG2P1", "run 1", "shoot 1");
        var zombie = Zombie(1);
        Assert.Equal(1, GUIGameScene.killCount);
        Assert.Equal("fallBack", zombie.GetComponent<Animation>().playing);
        Assert.Equal(0.3f, zombie.GetComponent<Animation>()["fallBack"].speed);
        Assert.False(zombie.GetComponent<Collider>().enabled);

        // After nine more seconds the second zombie is eating. Shooting it now plays fallToFace
        // and adds no kill.
        Run("run 9", "shoot 2");
        Assert.Equal("fallToFace", Zombie(2).GetComponent<Animation>().playing);
        Assert.Equal(1, GUIGameScene.killCount);
    }

    [Fact]
    public void ZombieThatBumpsAnotherPicksANewPersonOfAll()
    {
        Play(1);
        // All 30 trigger colliders sit at one point, so each pair overlaps. The one frame also
        // runs their Start.
        Run(Enumerable.Repeat("spawn PrefabFatZombie escapeG1P1", 30).Append("run 0.02").ToArray());
        var rndNumb = typeof(zombies_script).GetField("rndNumb", BindingFlags.NonPublic | BindingFlags.Instance);
        var scripts = Host.Objects.Where(o => o.tag == "zombie").Select(o => o.GetComponent<zombies_script>()).ToList();
        // -1 marks each script as untouched. Only a new bump can set it again, and the male zombie
        // spawned on the same point bumps all 30.
        foreach (var script in scripts) rndNumb.SetValue(script, -1);
        Run("spawn PrefabMaleZombie escapeG1P1", "run 0.04");
        Assert.All(scripts, script => Assert.InRange((int)rndNumb.GetValue(script), 0, 2));
        // The last person too: 30 picks miss Person3 only once in about 190,000 runs.
        Assert.Contains(scripts, script => (int)rndNumb.GetValue(script) == 2);
    }

    [Theory]
    [InlineData(1136, 640, 204.13f, 100f)]
    [InlineData(960, 1080, 168.75f, 168.75f)]
    public void ButtonLayoutScalesDesignPixelsByHeightAndShiftsOnWideScreens(int width, int height, float x, float size)
    {
        Host.SetScreen(width, height);
        Play(1);
        AddButton(Actions.None, 100);
        Run("run 0.02");
        // In the second case the scale is 1080 / 640 = 1.6875, so design x 100 and size 100 both
        // become 168.75.
        var rect = Host.ScreenRect(Active("Test button 100").GetComponent<GUITexture>());
        Assert.Equal((x, size, size), ((float)Math.Round(rect.x, 2), rect.width, rect.height));
    }

    [Fact]
    public void HoverGrowsTheButtonAboutItsCentreUnlessItUsesAHoverImage()
    {
        Play(1);
        var scaled = AddButton(Actions.None, 100);
        var swapped = AddButton(Actions.None, 300);
        swapped.SetUseHoverImage(true);
        swapped.hoverTexture = new Texture2D { name = "hover" };
        Run("move 150 590");
        // On hover the 100-pixel button grows to 110 about its centre (150, 590): x goes from 100
        // to 95 and y from 540 to 535.
        Assert.Equal(new Rect(95, 535, 110, 110).ToString(), Host.ScreenRect(scaled.guiTexture).ToString());
        Run("move 350 590");
        Assert.Equal(new Rect(100, 540, 100, 100).ToString(), Host.ScreenRect(scaled.guiTexture).ToString());
        Assert.Equal(new Rect(300, 540, 100, 100).ToString(), Host.ScreenRect(swapped.guiTexture).ToString());
        Assert.Equal("hover", swapped.guiTexture.texture.name);
        Run("move 0 0");
        // Once the mouse leaves, the swapped button goes back to its texture, which was never set.
        Assert.Null(swapped.guiTexture.texture);
    }

    [Fact]
    public void PauseAndResumeButtonsFollowTimeScaleAndThePauseMessageComesFirst()
    {
        Play(1);
        var pause = AddButton(Actions.PauseGame, 0, "resumeBtn");
        pause.doAdditionalWork = true;
        var resume = AddButton(Actions.ResumeGame, 200);
        Run("run 0.02");
        // The pause button stays visible at timeScale 1 and at 0.5, and the resume button stays
        // hidden. They swap only at 0.
        Assert.Equal((true, false), (pause.guiTexture.enabled, resume.guiTexture.enabled));
        Time.timeScale = 0.5f;
        Run("run 0.02");
        Assert.Equal((true, false), (pause.guiTexture.enabled, resume.guiTexture.enabled));
        Time.timeScale = 1f;
        // resumeBtn sets timeScale to 1 before the button sets it to 0.
        Run("click 50 590");
        Assert.Equal(0f, Time.timeScale);
        Run("run 0.02");
        Assert.Equal((false, true), (pause.guiTexture.enabled, resume.guiTexture.enabled));
        Time.timeScale = 1f;
        Run("run 0.02");
        Assert.Equal((true, false), (pause.guiTexture.enabled, resume.guiTexture.enabled));
    }

    [Fact]
    public void DialogIgnoresEscapeKeepsItsOneAdAndSavesOnlyAHigherLevelCleared()
    {
        PlayerPrefs.SetInt("LevelCleared", 5);
        Play(1);
        // Two kills complete level 1, as in the level-complete test. "run 2.2" passes the
        // two-second wait before Escape is pressed.
        GUIGameScene.killCount = 2;
        Assert.Equal(1, Interstitials(() => Run("run 2.2", "key Escape", "run 0.1")));
        // The saved 5 stays because level 1 is lower.
        Assert.Equal((GUIGameScene.MenuOptions.levelComplete, 5), (GUIGameScene.menu, PlayerPrefs.GetInt("LevelCleared", 0)));
    }

    [Fact]
    public void NextStaysAtTheLastLevel()
    {
        var scene = Play(10);
        // NextBtn is sent straight to GUIGameScene's object. Level 10 stays selected with its
        // total of 40.
        scene.gameObject.SendMessage("NextBtn");
        Run("run 0.04");
        Assert.Equal(10, LevelSelection.levelSelected);
        Assert.Contains("Label (9.6, 32, 200, 200) \"Killed : 0/40\"", Host.Drawn);
    }

    [Fact]
    public void FontSizeIsTheSmallerScreenSideOverTheRatio()
    {
        Host.SetScreen(1280, 720);
        // The smaller side is 720, and 720 / 10 = 72.
        Assert.Equal(72, Play(1).GetFontSize(10));
    }

    [Theory]
    [InlineData("escapeG1P1", "Gate1W1")]
    [InlineData("escapeG1P2", "Gate1W1")]
    [InlineData("escapeG1P3", "Gate1W1")]
    [InlineData("escapeG2P1", "Gate2W1")]
    [InlineData("escapeG2P2", "Gate2W1")]
    [InlineData("escapeG2P3", "Gate2W1")]
    public void ZombieHeadsForTheWaypointOfItsSpawnPointsGate(string point, string waypoint)
    {
        Play(1);
        Run("spawn PrefabMaleZombie " + point, "run 1");
        var target = Active(waypoint).transform.position;
        // After one second the zombie is 8 units nearer its gate's first waypoint, whichever of
        // the three points it started from.
        Assert.InRange(Distance(Active(point).transform.position - target) - Distance(Zombie(1).transform.position - target), 7.99, 8.01);
    }
}
