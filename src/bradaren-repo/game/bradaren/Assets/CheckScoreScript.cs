/*
 * Decides whether a finished run places among the three saved times and picks the next scene. The
 * object survives scene loads so that highScoreScript can later read three things from it: the
 * placement in type, the run's seconds in highscore and the old file lines in input. The file is
 * expected to hold six lines that alternate name and time, best first.
 */
using System;
using System.IO;
using UnityEngine;

[System.Serializable]
public class CheckScoreScript : MonoBehaviour
{

    public String[] input;
    public int type;
    public float highscore;
    public GameObject timeObject;

    public  CheckScoreScript()
    {
    }

    public virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public virtual void Start()
    {
        timeObject = GameObject.FindGameObjectWithTag("Time");
    }

    public virtual void Update()
    {
    }

    public virtual void checkScore()
    {
        // With fewer than six lines in the file, ReadLine leaves nulls in input, and float.Parse
        // then throws on a missing time line.
        StreamReader reader = File.OpenText("C:/Highscores.txt");
        Debug.Log("Time " + ((timeScript) timeObject.GetComponent(typeof(timeScript))).time / 60);
        input = new String[6];
        // The timer adds 60 units per second, so dividing by 60 gives seconds; for example, 5400
        // becomes 90.
        highscore = ((timeScript) timeObject.GetComponent(typeof(timeScript))).time / 60;
        for (int i = 0; i < 6; i++)
        {
            input[i] = reader.ReadLine();
        }
        reader.Close();
        // Times sit at odd indices 1, 3 and 5. The first stored time larger than this run wins, so
        // a lower time ranks higher.
        if (float.Parse(input[1]) > highscore)
        {
            type = 1;
            Application.LoadLevel(5);
        }
        else if (float.Parse(input[3]) > highscore)
        {
            type = 2;
            Application.LoadLevel(5);
        }
        else if (float.Parse(input[5]) > highscore)
        {
            type = 3;
            Application.LoadLevel(5);
        }
        else
        {
            // When no slot is beaten, the timer is destroyed so the next run starts a fresh one.
            Debug.Log("HAZIN");
            Destroy(timeObject);
            Application.LoadLevel(0);
        }
    }
}
