/*
 * Marks a switch as used. The first contact with the player greys it and removes its collider, so
 * the player's tSwitch effect can only happen once.
 */
using UnityEngine;

[System.Serializable]
public class tSwitchScript : MonoBehaviour
{

    public  tSwitchScript()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnCollisionEnter(Collision c)
    {
        if (c.gameObject.tag == "Player")
        {
            renderer.material.color = Color.grey;
            Destroy(collider);
        }
    }
}
