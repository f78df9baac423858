/*
 * Controls the player. The Horizontal axis moves it, Space flips gravity while it touches a floor,
 * and collisions cause death, gravity switches and enemy speed changes. Each Update reads input,
 * toggles gravity, writes Physics.gravity, picks a sprite and advances the death animation, in
 * that order, and all these steps share the gravity, facing and death flags. Sprites are indexed 0
 * left and 1 right under normal gravity, and 2 left and 3 right under flipped gravity, so the
 * array needs at least four materials.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PlayerScript : MonoBehaviour
{

    /// <summary>
    /// This is multiplied by the Horizontal axis and the frame time, so at full axis the player
    /// covers 8 units per second.
    /// </summary>
    private float mSpeed = 8.0f;
    public Material[] sprites;
    /// <summary>
    /// True means gravity points down. switchGravity copies it into the global Physics.gravity
    /// every frame, so it affects every rigidbody in the scene, including the enemies.
    /// </summary>
    private bool gravity = true;
    /// <summary>
    /// Set on touching a Floor and cleared on leaving any collider, so Space only works during
    /// floor contact.
    /// </summary>
    private bool canSwitch;
    private bool lookLeft;
    private bool lookRight;
    private bool canInput = true;
    private bool updateSprites = true;
    private bool isDead;
    private GameObject cameraObject;
    private GameObject timeObject;
    /// <summary>
    /// The enemies are captured once at Start, so enemies created later are not affected by
    /// slowDownBalls.
    /// </summary>
    public GameObject[] dBalls;

    public  PlayerScript()
    {
    }

    public virtual void Start()
    {
        lookRight = true;
        dBalls = GameObject.FindGameObjectsWithTag("Enemy");
    }

    public virtual void Update()
    {
        movementInput();
        changeGravity();
        switchGravity();
        updateSprite();
        deathAnim();
    }

    public virtual void OnCollisionEnter(Collision c)
    {
        if (c.gameObject.tag == "Floor")
        {
            canSwitch = true;
            Debug.Log("Can Jump");
        }
        // Spikes and enemies both kill. Input and sprite swapping stop so that deathAnim controls
        // the material without being overwritten.
        if (c.gameObject.tag == "Spike")
        {
            updateSprites = false;
            canInput = false;
            isDead = true;
        }
        if (c.gameObject.tag == "Enemy")
        {
            updateSprites = false;
            canInput = false;
            isDead = true;
        }
        // A gSwitch flips gravity on contact without needing floor contact, unlike Space.
        if (c.gameObject.tag == "gSwitch")
        {
            if (gravity == true)
            {
                gravity = false;
            }
            else
            {
                gravity = true;
            }
        }
        if (c.gameObject.tag == "tSwitch")
        {
            Debug.Log("Hit");
            slowDownBalls();
        }
    }

    /// <summary>
    /// Leaving any collider, not only a floor, clears canSwitch. It returns on the next Floor
    /// contact.
    /// </summary>
    public virtual void OnCollisionExit()
    {
        canSwitch = false;
        Debug.Log("Cant Jump");
    }

    public virtual void movementInput()
    {
        if (canInput == true)
        {
            if (Input.GetKey(KeyCode.A))
            {
                // The key only gates movement. The direction and size of the step come from the
                // Horizontal axis, which can ramp rather than jump to its full value.
                transform.Translate(new Vector3(Input.GetAxis("Horizontal") * mSpeed * Time.deltaTime, 0.0f, 0.0f));
                lookLeft = true;
                lookRight = false;
                if (gravity == true)
                {
                    renderer.material = sprites[0];
                }
                else
                {
                    renderer.material = sprites[2];
                }
            }
            if (Input.GetKey(KeyCode.D))
            {
                transform.Translate(new Vector3(Input.GetAxis("Horizontal") * mSpeed * Time.deltaTime, 0.0f, 0.0f));
                lookLeft = false;
                lookRight = true;
                if (gravity == true)
                {
                    renderer.material = sprites[1];
                }
                else
                {
                    renderer.material = sprites[3];
                }
            }
        }
    }

    /// <summary>
    /// Repeats the sprite choice so the sprite also changes when gravity flips while the player
    /// stands still. If neither look flag is set, the material is left unchanged.
    /// </summary>
    public virtual void updateSprite()
    {
        if (updateSprites == true)
        {
            if (gravity == true)
            {
                if (lookLeft == true)
                {
                    renderer.material = sprites[0];
                }
                else
                {
                    if (lookRight == true)
                    {
                        renderer.material = sprites[1];
                    }
                }
            }
            else
            {
                if (gravity == false)
                {
                    if (lookLeft == true)
                    {
                        renderer.material = sprites[2];
                    }
                    else
                    {
                        if (lookRight == true)
                        {
                            renderer.material = sprites[3];
                        }
                    }
                }
            }
        }
    }

    public virtual void changeGravity()
    {
        // GetKeyDown is true only on the frame Space is pressed, so holding the key does not flip
        // gravity every frame.
        if (Input.GetKeyDown(KeyCode.Space) && canSwitch == true)
        {
            if (gravity == true)
            {
                gravity = false;
            }
            else
            {
                gravity = true;
            }
        }
    }

    public virtual void switchGravity()
    {
        if (gravity == true)
        {
            // The magnitude is 20 in both states; only the sign follows the flag.
            Physics.gravity = new Vector3(0, -20, 0);
        }
        else
        {
            Physics.gravity = new Vector3(0, 20, 0);
        }
    }

    /// <summary>
    /// Uses the Main Camera's counterScript as a clock. Once the player is dead, setting working
    /// makes the tick climb by one per frame up to 150.
    /// </summary>
    public virtual void deathAnim()
    {
        cameraObject = GameObject.Find("Main Camera");
        if (isDead == true)
        {
            ((counterScript) cameraObject.GetComponent(typeof(counterScript))).working = true;
            // Assigning red also resets alpha to 1 every frame before the windows below apply. The
            // player is therefore hidden for ticks 1–29 and 71–89 and opaque at every other tick.
            renderer.material.color = Color.red;
            if (((counterScript) cameraObject.GetComponent(typeof(counterScript))).currentTick > 0 &&
                ((counterScript) cameraObject.GetComponent(typeof(counterScript))).currentTick < 30)
            {
                Color c = renderer.material.color;
                c.a = 0;
                renderer.material.color = c;
                Debug.Log(((counterScript) cameraObject.GetComponent(typeof(counterScript))).currentTick);
            }
            if (((counterScript) cameraObject.GetComponent(typeof(counterScript))).currentTick > 40 &&
                ((counterScript) cameraObject.GetComponent(typeof(counterScript))).currentTick < 60)
            {
                Color c = renderer.material.color;
                c.a = 1;
                renderer.material.color = c;
                Debug.Log(((counterScript) cameraObject.GetComponent(typeof(counterScript))).currentTick);
            }
            if (((counterScript) cameraObject.GetComponent(typeof(counterScript))).currentTick > 70 &&
                ((counterScript) cameraObject.GetComponent(typeof(counterScript))).currentTick < 90)
            {
                Color c = renderer.material.color;
                c.a = 0;
                renderer.material.color = c;
                Debug.Log(((counterScript) cameraObject.GetComponent(typeof(counterScript))).currentTick);
            }
            if (((counterScript) cameraObject.GetComponent(typeof(counterScript))).currentTick > 100 &&
                ((counterScript) cameraObject.GetComponent(typeof(counterScript))).currentTick < 140)
            {
                Color c = renderer.material.color;
                c.a = 1;
                renderer.material.color = c;
                Debug.Log(((counterScript) cameraObject.GetComponent(typeof(counterScript))).currentTick);
            }
            // The counter holds 150 for exactly one frame before wrapping to 0, and the player is
            // destroyed on that frame.
            if (((counterScript) cameraObject.GetComponent(typeof(counterScript))).currentTick == 150)
            {
                Destroy(gameObject);
                Debug.Log(((counterScript) cameraObject.GetComponent(typeof(counterScript))).currentTick);
            }
        }
    }

    /// <summary>
    /// Each captured enemy must still exist and carry an AIScript component for its speed to be
    /// set.
    /// </summary>
    public virtual void slowDownBalls()
    {
        foreach (GameObject d in dBalls)
        {
            ((AIScript) d.GetComponent(typeof(AIScript))).speed = 5;
            Debug.Log("Slowed");
        }
    }
}
