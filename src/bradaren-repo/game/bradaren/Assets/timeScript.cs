/*
 * Keeps a run timer that persists across scenes. It adds 60 units per second unless stopTime is
 * set, and it shows time/60 rounded as seconds. When a loaded scene brings a second object tagged
 * Time, the copy with the lower time destroys itself, so the running clock wins over a fresh zero
 * one.
 */
using UnityEngine;


[System.Serializable]
public class timeScript : MonoBehaviour
{

    public float time;
    public GameObject[] Times;
    public bool stopTime;
    public GUISkin mySkin;

    public  timeScript()
    {
    }

    public virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        timeTime();
        checkForTimes();
    }

    public virtual void OnGUI()
    {
        GUI.Label(new Rect(20, 20, 100, 20), string.Empty + Mathf.Round(time / 60) + "s");
    }

    public virtual void timeTime()
    {
        if (stopTime == false)
        {
            time += Time.deltaTime * 60;
        }
    }

    public virtual void checkForTimes()
    {
        Times = GameObject.FindGameObjectsWithTag("Time");
        // The ternary picks whichever of the first two entries is not this object. Only that one
        // entry is compared, and equal times keep both because the comparison is strict.
        if (Times.Length > 1 && time < ((timeScript) Times[Times[0] == gameObject ? 1 : 0].GetComponent(typeof(timeScript))).time)
        {
            Destroy(gameObject);
        }
    }
}
