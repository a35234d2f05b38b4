/*
 * Draws a full-screen level menu of ten buttons in a four-column grid. Pressing a button stores
 * its number in the static levelSelected field and loads GameScene, where GUIGameScene reads it to
 * pick the kill target. The static field keeps its value across the scene load.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {


    /// <summary>
    /// Screen size is cached once in Start, so the button layout does not follow later resolution
    /// changes.
    /// </summary>
    private int w;
    private int h;

    private GUIStyle Dialog;

    /// <summary>
    /// Defaults to level 1 until a button is pressed.
    /// </summary>
    public static int levelSelected = 1;
	void Start () {
        w = Screen.width;
        h = Screen.height;
	}
	
	
	void Update () {
	
	}

    void OnGUI()
    {


        GUI.Box(new Rect(0,0,w,h), "");

        // Columns start at 0.1, 0.3, 0.5 and 0.7 of the width and rows at 0.1, 0.3 and 0.5 of the
        // height, with each cell 0.2 by 0.2. Levels 9 and 10 fill the first two cells of the third
        // row.
        if(GUI.Button(new Rect(0.1f*w, 0.1f*h, 0.2f*w, 0.2f*h), "Level1"))
        {
            LevelSelection.levelSelected = 1;
            Application.LoadLevel("GameScene");
        }

        if (GUI.Button(new Rect(0.3f * w, 0.1f * h, 0.2f * w, 0.2f * h), "Level2"))
        {
            LevelSelection.levelSelected = 2;
            Application.LoadLevel("GameScene");
        }

        if (GUI.Button(new Rect(0.5f * w, 0.1f * h, 0.2f * w, 0.2f * h), "Level3"))
        {
            LevelSelection.levelSelected = 3;
            Application.LoadLevel("GameScene");
        }

        if (GUI.Button(new Rect(0.7f * w, 0.1f * h, 0.2f * w, 0.2f * h), "Level4"))
        {
            LevelSelection.levelSelected = 4;
            Application.LoadLevel("GameScene");
        }

        if (GUI.Button(new Rect(0.1f * w, 0.3f * h, 0.2f * w, 0.2f * h), "Level5"))
        {
            LevelSelection.levelSelected = 5;
            Application.LoadLevel("GameScene");
        }

        if (GUI.Button(new Rect(0.3f * w, 0.3f * h, 0.2f * w, 0.2f * h), "Level6"))
        {
            LevelSelection.levelSelected = 6;
            Application.LoadLevel("GameScene");
        }

        if (GUI.Button(new Rect(0.5f * w, 0.3f * h, 0.2f * w, 0.2f * h), "Level7"))
        {
            LevelSelection.levelSelected = 7;
            Application.LoadLevel("GameScene");
        }

        if (GUI.Button(new Rect(0.7f * w, 0.3f * h, 0.2f * w, 0.2f * h), "Level8"))
        {
            LevelSelection.levelSelected = 8;
            Application.LoadLevel("GameScene");
        }

        if (GUI.Button(new Rect(0.1f * w, 0.5f * h, 0.2f * w, 0.2f * h), "Level9"))
        {
            LevelSelection.levelSelected = 9;
            Application.LoadLevel("GameScene");
        }

        if (GUI.Button(new Rect(0.3f * w, 0.5f * h, 0.2f * w, 0.2f * h), "Level10"))
        {
            LevelSelection.levelSelected = 10;
            Application.LoadLevel("GameScene");
        }
    }
}
