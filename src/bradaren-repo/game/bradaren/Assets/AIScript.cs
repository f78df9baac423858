/*
 * Moves an object back and forth along its own vertical axis by pushing its rigidbody with a force
 * every frame, and reverses the push whenever the object hits anything.
 */
using UnityEngine;

[System.Serializable]
public class AIScript : MonoBehaviour
{

    public bool direction;
    /// <summary>
    /// This is the force magnitude applied each frame. PlayerScript.slowDownBalls overwrites it
    /// with 5 when the player touches a tSwitch.
    /// </summary>
    public int speed;

    public  AIScript()
    {
        speed = 2;
    }

    public virtual void Start()
    {
        renderer.material.color = Color.red;
    }

    public virtual void Update()
    {
        move();
    }

    /// <summary>
    /// Any collision flips the flag, so the object bounces between obstacles. A true value pushes
    /// down and a false value pushes up.
    /// </summary>
    public virtual void OnCollisionEnter(Collision c)
    {
       if (direction == true)
       {
           direction = false;
           
       }
       else
       {
           direction = true;
       }
    }

    public virtual void move()
    {
        if (direction == true)
        {
            rigidbody.AddRelativeForce(Vector3.down*speed);
        }
        else
        {
            rigidbody.AddRelativeForce(Vector3.up*speed);
        }
    }
}
