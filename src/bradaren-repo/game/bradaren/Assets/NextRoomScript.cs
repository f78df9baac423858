/*
 * Acts as a level exit: on contact with the player it stops the shared timer if this is the last
 * level, then loads sceneIndex. Both tagged objects are looked up once at Start and must exist in
 * the scene for the collision path to use them.
 */
using System;
using UnityEngine;

[System.Serializable]
public class NextRoomScript : MonoBehaviour
{

    public int sceneIndex;
    public bool isLastLevel;
    public GameObject timeObject;
    public GameObject ScoreObject;

    public  NextRoomScript()
    {
    }

    public virtual void Start()
    {
        ScoreObject = GameObject.FindGameObjectWithTag("GUIInGame");
        timeObject = GameObject.FindGameObjectWithTag("Time");
    }

    public virtual void OnCollisionEnter(Collision c)
    {
        if (c.gameObject.tag == "Player")
        {
            stopTime();
            Application.LoadLevel(sceneIndex);
            // The placement check relies on the GUIInGame object, which CheckScoreScript keeps
            // alive across loads.
            if (Application.loadedLevel == 4)
            {
                ((CheckScoreScript) ScoreObject.GetComponent(typeof(CheckScoreScript))).checkScore();
            }
        }
    }

    public virtual void stopTime()
    {
        // Only the final exit freezes the clock, so the other exits let time keep running across
        // scenes.
        if (isLastLevel == true)
        {
            ((timeScript) timeObject.GetComponent(typeof(timeScript))).stopTime = true;
        }
    }
}
