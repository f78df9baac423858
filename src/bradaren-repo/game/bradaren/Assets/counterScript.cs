/*
 * Counts frames. While working is true, currentTick rises by one per Update until it reaches ticks
 * (150) and then wraps to 0. While working is false it stays at 0. PlayerScript switches it on to
 * time the death blink.
 */
using UnityEngine;

[System.Serializable]
public class counterScript : MonoBehaviour
{

    public bool working;
    public int currentTick;
    public int ticks;

    public  counterScript()
    {
        ticks = 150;
    }

    public virtual void Update()
    {
        startTicks();
    }

    public virtual void startTicks()
    {
        if (working == true)
        {
            if (currentTick < ticks)
            {
                currentTick++;
            }
            else
            {
                currentTick = 0;
            }
        }
        else
        {
            currentTick = 0;
        }
    }
}
