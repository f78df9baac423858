/*
 * Spins its object about its local Y axis by rSpeed degrees each Update, so the turning rate
 * depends on the frame rate.
 */
using UnityEngine;

[System.Serializable]
public class BackgroundScript : MonoBehaviour
{

    public float rSpeed;
    public bool changesColors;

    public  BackgroundScript()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.Rotate(new Vector3(0, rSpeed, 0));
    }
}
