/*
 * Runs the in-game HUD and its menus as a small state machine held in the static menu field. OnGUI
 * reads that field each frame and either draws the HUD or shows the paused, game-over or
 * level-complete menu objects. Other scripts report progress through the static killCount and
 * casuality fields, and Update and ShowHUD turn them into state changes. While a dialog is up, the
 * player object is disabled, a separate camera is placed where the player stood, and time and
 * audio are frozen. The private button handlers, which can be reached by name through SendMessage,
 * undo that state or load another scene.
 */
using UnityEngine;


public class GUIGameScene : MonoBehaviour {
    #region global decleration

    public enum MenuOptions
    {
        hud,
        pause,
        gameover,
        levelComplete
    }
	/// <summary>
	/// Static, so it keeps its value across scene loads; Start resets it to hud.
	/// </summary>
	static public MenuOptions menu = MenuOptions.hud;

    // private vars
    private int w;
    private int h;
    /// <summary>
    /// Static fields written outside this class; Start clears them because statics keep their
    /// values across scene loads.
    /// </summary>
    public static int killCount;
    private int totalZoombies;
    public static bool casuality;
    public GameObject player;

    //GUIStyles 
    public GUIStyle fir;
    public GUIStyle zoom;
    public GUIStyle pauseBtnStyle;

    public GUIStyle textStyle;
    /// <summary>
    /// True while a menu is on screen; it blocks Escape from re-entering pause and makes Update
    /// keep the player swapped out.
    /// </summary>
    public static bool dialogShow;
    
    public GUIStyle loadingTextStyle;
    private Texture LoadingTex;
    private bool isLoading;
    private FPSInputController script;
    private FPSInputController script2;
    public GameObject PosCamera;

    public GameObject GameOverMenu;
    public GameObject LevelCompleteMenu;
    public GameObject GamePausedMenu;
    /// <summary>
    /// Limits the interstitial ad to once per menu visit, because the menu methods run on every
    /// OnGUI call; resumeBtn clears it.
    /// </summary>
    public bool adShow;

    #endregion

    void Start()
    {

        HeyzapAds.start ("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		adShow = false;

        SetAudioTrue();

        PosCamera.transform.position = player.transform.position;
      
        // Time.timeScale is global and survives LoadLevel, so a level entered from a frozen menu
        // still starts at normal speed.
        Time.timeScale = 1f;
        //checking for screen res
        w = Screen.width;
        h = Screen.height;

        dialogShow = false;
        GUIGameScene.menu = MenuOptions.hud;
        killCount = 0;
        casuality = false;

        fir.normal.background = Resources.Load("FIRE") as Texture2D;
        fir.hover.background = Resources.Load("FIRE HOVER") as Texture2D;
        zoom.normal.background = Resources.Load("snipper_mode") as Texture2D;
        zoom.hover.background = Resources.Load("snipper_mode") as Texture2D;
        pauseBtnStyle.normal.background = Resources.Load("pause") as Texture2D;
        pauseBtnStyle.hover.background = Resources.Load("pause") as Texture2D;

        LoadingTex = Resources.Load("LoadingBg") as Texture2D;

    }
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape) && dialogShow==false)
        {
            menu = MenuOptions.pause;
        }

        // Runs every frame while a dialog is up, keeping the camera at the player's last position
        // and the player disabled.
        if (dialogShow)
        {
            disableScript();
        }
        else
        {
            PosCamera.SetActive(false);
        }

        // Game over overrides a pause request made in the same frame, because this check runs
        // last.
        if (casuality)
        {
            menu = MenuOptions.gameover;
        }
    }

    // call back function for showing GUI
    void OnGUI()
    {
        

        // Once a scene load has started, only the loading screen is drawn.
        if(isLoading){
			
			ShowLoading();
			return;
		}

        switch (menu)
        {
            case MenuOptions.hud:
                ShowHUD();
                break;
            case MenuOptions.pause:
                PauseMenu();
                break;
            case MenuOptions.levelComplete:
                LevelComplete();
                break;
                
            case MenuOptions.gameover:
                GameOver();
                break;
        }
    }
    private void ShowHUD()
    {        
        // These two buttons only draw; their click results are not used here.
        GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.8f, Screen.width * 0.11f, Screen.width * 0.11f), "", fir);
        GUI.Button(new Rect(Screen.width * 0.9f, Screen.height * 0.6f, Screen.width * 0.09f, Screen.width * 0.09f), "", zoom);

        if (GUI.Button(new Rect(0.88f*w, 0.05f*h, 0.1f * w, 0.1f * w), "", pauseBtnStyle))
        {
            menu = MenuOptions.pause;
        }

        // Each level sets its kill target. Levels outside 1 to 10 leave totalZoombies at its last
        // value, which is 0 on a fresh scene.
        if (LevelSelection.levelSelected == 1)
        {
            totalZoombies = 2;
            GUI.Label(new Rect(0.01f*w,0.05f*h,200,200), "Killed : " + killCount +"/"+totalZoombies,textStyle);
        }
        if (LevelSelection.levelSelected == 2)
        {
            totalZoombies = 4;
            GUI.Label(new Rect(0.01f * w, 0.05f * h, 200, 200), "Killed : " + killCount + "/" + totalZoombies, textStyle);
        }
        if (LevelSelection.levelSelected == 3)
        {
            totalZoombies = 6;
            GUI.Label(new Rect(0.01f * w, 0.05f * h, 200, 200), "Killed : " + killCount + "/" + totalZoombies, textStyle);
        }
        if (LevelSelection.levelSelected == 4)
        {
            totalZoombies = 10;
            GUI.Label(new Rect(0.01f * w, 0.05f * h, 200, 200), "Killed : " + killCount + "/" + totalZoombies, textStyle);
        }
        if (LevelSelection.levelSelected == 5)
        {
            totalZoombies = 14;
            GUI.Label(new Rect(0.01f * w, 0.05f * h, 200, 200), "Killed : " + killCount + "/" + totalZoombies, textStyle);
        }
        if (LevelSelection.levelSelected == 6)
        {
            totalZoombies = 18;
            GUI.Label(new Rect(0.01f * w, 0.05f * h, 200, 200), "Killed : " + killCount + "/" + totalZoombies, textStyle);
        }
        if (LevelSelection.levelSelected == 7)
        {
            totalZoombies = 24;
            GUI.Label(new Rect(0.01f * w, 0.05f * h, 200, 200), "Killed : " + killCount + "/" + totalZoombies, textStyle);
        }
        if (LevelSelection.levelSelected == 8)
        {
            totalZoombies = 30;
            GUI.Label(new Rect(0.01f * w, 0.05f * h, 200, 200), "Killed : " + killCount + "/" + totalZoombies, textStyle);
        }
        if (LevelSelection.levelSelected == 9)
        {
            totalZoombies = 35;
            GUI.Label(new Rect(0.01f * w, 0.05f * h, 200, 200), "Killed : " + killCount + "/" + totalZoombies, textStyle);
        }
        if (LevelSelection.levelSelected == 10)
        {
            totalZoombies = 40;
            GUI.Label(new Rect(0.01f * w, 0.05f * h, 200, 200), "Killed : " + killCount + "/" + totalZoombies, textStyle);
        }

        // Checked on every HUD frame. For example, on level 3 the sixth kill makes killCount 6
        // equal the target and switches to the level-complete menu.
        if(totalZoombies == killCount){
           menu = MenuOptions.levelComplete;
        }
    
    }


    //function which shows pause menu
    private void PauseMenu()
    {
		if (adShow == false) {
				
				HZInterstitialAd.show ("default"); 
				adShow = true;
		
		}
		
		AudioListener.pause = true;

        dialogShow = true;

        Time.timeScale = 0f;
        GameOverMenu.SetActive(false);
        GamePausedMenu.SetActive(true);
        LevelCompleteMenu.SetActive(false);

    }
    private void GameOver()
    {
		
		if (adShow == false) {
				
				HZInterstitialAd.show ("default"); 
				adShow = true;
		
		}

        // The menu waits 2 seconds: delayDialogTime sets dialogShow, and only then is time frozen
        // and the game-over menu shown.
        Invoke("delayDialogTime",2f);

        if (dialogShow == true)
        {
            Time.timeScale = 0f;

            AudioListener.pause = true;
            GameOverMenu.SetActive(true);
            GamePausedMenu.SetActive(false);
            LevelCompleteMenu.SetActive(false);
        }
       
    }

    private void LevelComplete()
    {


		if (adShow == false) {
				
				HZInterstitialAd.show ("default"); 
				adShow = true;
		
		}

        Invoke("delayDialogTime", 2f);

        if (dialogShow == true)
        {
            // Stores the highest level cleared; replaying an earlier level never lowers it.
            if (LevelSelection.levelSelected > PlayerPrefs.GetInt("LevelCleared", 0))
            {
                PlayerPrefs.SetInt("LevelCleared", LevelSelection.levelSelected);

                PlayerPrefs.Save();
            }

            
            AudioListener.pause = true;
            Time.timeScale = 0f;

            GameOverMenu.SetActive(false);
            GamePausedMenu.SetActive(false);
            LevelCompleteMenu.SetActive(true);
        }
       
    }

    private void ShowLoading()
    {
    
        AudioListener.pause = true;
        GUI.DrawTexture(new Rect(0,0,w,h), LoadingTex);

        loadingTextStyle.fontSize = GetFontSize(10);
        loadingTextStyle.normal.textColor = Color.white;
        loadingTextStyle.alignment = TextAnchor.MiddleCenter;
        // Centres a half-width label: at 1000x600 it becomes x 250, y 250, width 500, height 100.
        GUI.Label(new Rect(0.5f * w - ((0.5f*w) * 0.5f), 0.5f * h - ((0.1f * w) * 0.5f), 0.5f*w,0.1f*w), "Loading...", loadingTextStyle);
        
    }

    public int GetFontSize(int Ratio)
    {
        // Integer division: 1920x1080 with a ratio of 10 gives 108.
        return (Mathf.Min(Screen.width, Screen.height) / Ratio);
    }

    private void disableScript()
    {
        PosCamera.SetActive(true);
        PosCamera.transform.position = player.transform.position;
        player.SetActive(false);
    }

    private void delayDialogTime()
    {
        dialogShow = true;
    }

    /// <summary>
    /// Undoes PauseMenu and disableScript, and clears adShow so the next menu shows an ad again.
    /// </summary>
    private void resumeBtn()
    {
		
		adShow = false;

        SetAudioTrue();
        GUIGameScene.menu = MenuOptions.hud;
        player.SetActive(true);
        Time.timeScale = 1f;
        GUIGameScene.dialogShow = false;
        GameOverMenu.SetActive(false);
        GamePausedMenu.SetActive(false);
        LevelCompleteMenu.SetActive(false);
    }

    private void MainMenuBtn()
    {
        // Switches OnGUI to the loading screen while the level selection scene loads.
        isLoading = true;
        Time.timeScale = 1f;
       
        Application.LoadLevel("levelSelectionScene");
       
    }

    private void RestartBtn()
    {
        Time.timeScale = 1f;
        Application.LoadLevel(Application.loadedLevel);
        
    }

    private void NextBtn()
    {

        LevelSelection.levelSelected++;
        // Clamps at the last level, so Next on level 10 replays level 10.
        if (LevelSelection.levelSelected > 10)
        {
            LevelSelection.levelSelected = 10;
        }

        Time.timeScale = 1f;
        player.SetActive(true);

        Application.LoadLevel("GameScene");
    }


	private void SetAudioTrue()
    {
        AudioListener.pause = false;
    }
}
