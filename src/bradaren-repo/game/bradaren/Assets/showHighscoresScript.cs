/*
 * Makes sure the highscore file exists and displays its three name and time pairs. When the file
 * is missing, Start writes three placeholder pairs of NO SCORE with 300, which gives the six-line
 * layout that CheckScoreScript and highScoreScript read. Any run under 300 seconds therefore beats
 * an empty slot.
 */
using System;
using UnityEngine;
using System.IO;


[System.Serializable]
public class showHighscoresScript : MonoBehaviour
{

    public GUISkin mySkin;
    public String[] scores;

    public showHighscoresScript()
    {
    }

    public virtual void Start()
    {
        if (!File.Exists(@"C:/Highscores.txt"))
        {
            StreamWriter create = new StreamWriter(@"C:/Highscores.txt");
            for (int i = 0; i < 3; i++)
            {
                create.WriteLine("NO SCORE");
                create.WriteLine("300");
            }
            create.Flush();
            create.Close();
        }
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        GUI.skin = mySkin;
        // The file is reread on every GUI event, so the labels follow any change without reloading
        // the scene.
        StreamReader reader = File.OpenText(@"C:/Highscores.txt");
        scores = new String[6];
        for (int i = 0; i < 6; i++)
        {
            scores[i] = reader.ReadLine();
        }
        reader.Close();
        GUI.Label(new Rect(20, 20, 200, 120), "HighScores!");
        GUI.Label(new Rect(20, 40, 300, 120), "1ST PLACE: " + scores[0] + ":" + scores[1] + " Seconds");
        GUI.Label(new Rect(20, 55, 300, 120), "2ND PLACE: " + scores[2] + ":" + scores[3] + " Seconds");
        GUI.Label(new Rect(20, 70, 300, 120), "3RD PLACE: " + scores[4] + ":" + scores[5] + " Seconds");
    }
}
