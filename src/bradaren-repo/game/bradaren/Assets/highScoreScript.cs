/*
 * Collects a name on the highscore scene and, on the button click, rewrites the six-line highscore
 * file with the new entry inserted at the placement CheckScoreScript chose. It reads the
 * persistent GUIInGame object for the placement, the run's seconds and the previously read lines.
 * Start destroys the timer so the finished run's clock does not carry into the next run. After
 * writing, it loads scene 0.
 */
using UnityEngine;
using System;
using System.IO;

[System.Serializable]
public class highScoreScript : MonoBehaviour
{

    public string user;
    public GameObject highscore;
    public GUISkin mySkin;

    public  highScoreScript()
    {
        user = string.Empty;
    }

    public virtual void Start()
    {
        highscore = GameObject.FindGameObjectWithTag("GUIInGame");
        Destroy(GameObject.FindGameObjectWithTag("Time"));
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        GUI.skin = mySkin;
        // The array is rebuilt on every GUI event, but only the click branch fills it and writes
        // it out.
        string[] scores = new string[6];
        // This runs on every GUI event. The field echoes user back and caps it at 25 characters.
        user = GUI.TextField(new Rect((Screen.width / 2) - 70, (Screen.height / 2), 200, 20), user, 25);
        if (GUI.Button(new Rect((Screen.width / 2) - 170, (Screen.height / 2) + 40, 400, 50),
            "Enter Your Name! You Have Made A HighScore"))
        {
            Debug.Log("type: " + ((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).type);
            Debug.Log("score: " + ((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).highscore);
            // Each placement shifts the lower entries down one slot and drops the old third place.
            // For type 1, the file becomes the new entry, then the old first, then the old second.
            if (((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).type == 1)
            {
                Debug.Log(1);
                Debug.Log(user);
                Debug.Log(((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).highscore.ToString());
                scores[0] = user;
                // ToString and the later float.Parse in CheckScoreScript both use the current
                // culture, so the decimal separator stays consistent between them.
                scores[1] = ((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).highscore.ToString();
                scores[2] = ((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).input[0];
                scores[3] = ((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).input[1];
                scores[4] = ((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).input[2];
                scores[5] = ((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).input[3];
            }
            if (((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).type == 2)
            {
                Debug.Log(2);
                scores[0] = ((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).input[0];
                scores[1] = ((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).input[1];
                scores[2] = user;
                scores[3] = ((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).highscore.ToString();
                scores[4] = ((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).input[2];
                scores[5] = ((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).input[3];
            }
            if (((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).type == 3)
            {
                Debug.Log(3);
                scores[0] = ((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).input[0];
                scores[1] = ((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).input[1];
                scores[2] = ((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).input[2];
                scores[3] = ((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).input[3];
                scores[4] = user;
                scores[5] = ((CheckScoreScript) highscore.GetComponent(typeof(CheckScoreScript))).highscore.ToString();
            }
            // A StreamWriter opened on a path replaces the file's previous content.
            StreamWriter update = new StreamWriter(@"C:/Highscores.txt");
            for (int i = 0; i < 6; i++)
            {
                update.WriteLine(scores[i]);
            }
            update.Flush();
            update.Close();
            Application.LoadLevel(0);
        }
    }
}
