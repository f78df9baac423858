// Stands in for Unity's player: builds each level's objects, runs frames from standard input,
// feeds keys, typing, clicks and touches to the scripts, and loads the levels they ask for.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Program
{
    /// <summary>
    /// Objects the player touched in the previous frame. A touch sends OnCollisionEnter only when
    /// the object is missing here, and Load clears it so a new level starts with no contacts.
    /// </summary>
    static List<GameObject> touching = new List<GameObject>();
    /// <summary>
    /// GUI text printed last. It starts null, so the first frame prints its GUI line even when
    /// nothing was shown.
    /// </summary>
    static string lastGui;

    public static void Main()
    {
        // Makes sure a "C:" directory exists before level 0 starts; the tests set up the same
        // folder in their working directory, where the score table C:/Highscores.txt is kept.
        Directory.CreateDirectory("C:");
        Load(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Play(line);
        }
        // Once input runs out, prints the final state of every object still in the scene, with
        // material name and color for those that have a Renderer.
        foreach (GameObject o in GameObject.scene)
        {
            Renderer r = (Renderer) o.GetComponent(typeof(Renderer));
            Console.WriteLine(o.name + " at " + o.transform.position + " turned " + o.transform.rotation
                + (r == null ? string.Empty : " " + r.material.name + " " + r.material.color));
        }
        Console.WriteLine("gravity " + Physics.gravity);
    }

    // One line of input: a leading number N repeats the frame N times.
    public static void Play(string line)
    {
        // For "3 D Space" this gives times 3 and the words D and Space; an empty line gives no
        // words and one frame. A leading 0 or negative number runs no frame at all.
        List<string> words = new List<string>(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        int times;
        if (words.Count > 0 && int.TryParse(words[0], out times))
        {
            words.RemoveAt(0);
        }
        else
        {
            times = 1;
        }
        for (int i = 0; i < times; i++)
        {
            Frame(words);
        }
    }

    static void Frame(List<string> words)
    {
        // Keys are not held over: each frame holds exactly the keys its words name. Moving the old
        // list to lastKeys first lets GetKeyDown see a key only on the first frame of a run, so "2
        // Space" presses Space once.
        Input.lastKeys = Input.keys;
        Input.keys = new List<KeyCode>();
        GUI.typed = string.Empty;
        GUI.clicked = false;
        List<GameObject> touches = new List<GameObject>();
        foreach (string word in words)
        {
            KeyCode key;
            GameObject o = GameObject.Find(word);
            // The checks go in order, so a word naming a KeyCode is always a key even if an object
            // has that name.
            if (Enum.TryParse(word, out key))
            {
                Input.keys.Add(key);
            }
            else if (word == "click")
            {
                GUI.clicked = true;
            }
            else if (word.StartsWith("type="))
            {
                GUI.typed = word.Substring(5);
            }
            else if (o != null && o.GetComponent(typeof(Collider)) != null)
            {
                touches.Add(o);
            }
        }
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            foreach (GameObject o in touches)
            {
                // Enter goes only to newly touched objects, and to both sides, each given the
                // other. "Floor" followed by "Floor Space" sends it once.
                if (!touching.Contains(o))
                {
                    player.SendMessage("OnCollisionEnter", new Collision(o));
                    o.SendMessage("OnCollisionEnter", new Collision(player));
                }
            }
            // One OnCollisionExit, with no argument, goes to the player when any touch from the
            // previous frame has ended, however many ended.
            if (touching.Exists(o => !touches.Contains(o)))
            {
                player.SendMessage("OnCollisionExit");
            }
        }
        touching = touches;
        // Iterates over a copy because Update may destroy or create objects. The Contains check
        // skips an object destroyed earlier in this pass, and objects created during it wait until
        // the next frame.
        foreach (GameObject o in GameObject.scene.ToArray())
        {
            if (GameObject.scene.Contains(o))
            {
                o.SendMessage("Update");
            }
        }
        // Movement comes after every Update, so a velocity set in Update moves the object this
        // same frame, by velocity × 1/60.
        foreach (GameObject o in GameObject.scene)
        {
            Rigidbody r = (Rigidbody) o.GetComponent(typeof(Rigidbody));
            if (r != null)
            {
                o.transform.position = o.transform.position + r.velocity * Time.deltaTime;
            }
        }
        GUI.shown.Clear();
        foreach (GameObject o in GameObject.scene.ToArray())
        {
            o.SendMessage("OnGUI");
        }
        string gui = string.Join(" | ", GUI.shown);
        if (gui != lastGui)
        {
            Console.WriteLine("gui: " + gui);
            lastGui = gui;
        }
        // A level asked for during this frame loads only after all its callbacks, OnGUI included.
        if (Application.levelToLoad >= 0)
        {
            Load(Application.levelToLoad);
        }
    }

    public static void Load(int level)
    {
        Console.WriteLine("level " + level);
        // Objects marked by DontDestroyOnLoad stay at the front of the scene and get no second
        // Awake or Start.
        GameObject.scene.RemoveAll(o => !o.survivesLoad);
        int kept = GameObject.scene.Count;
        touching.Clear();
        Application.loadedLevel = level;
        // This is reset before Build, so a LoadLevel called from Awake or Start stays pending
        // until the end of the next frame.
        Application.levelToLoad = -1;
        Build(level);
        // New objects are appended, so those past the kept count are exactly the ones Build made;
        // every Awake runs before any Start.
        List<GameObject> built = GameObject.scene.GetRange(kept, GameObject.scene.Count - kept);
        foreach (GameObject o in built)
        {
            o.SendMessage("Awake");
        }
        foreach (GameObject o in built)
        {
            o.SendMessage("Start");
        }
    }

    /// <summary>
    /// Level 5 holds only the high-score object. Levels 0 to 4 share a camera, player, floor and a
    /// door to level + 1, which is marked last only on level 4. Level 0 adds scores and music, and
    /// levels 1 to 4 add the ball, spike, switches and background.
    /// </summary>
    static void Build(int level)
    {
        if (level == 5)
        {
            Make("HighScore", "Untagged", typeof(highScoreScript));
            return;
        }
        Make("Main Camera", "MainCamera", typeof(counterScript));
        // The tests index the sprites in this order: 1 is right and 3 is rightUp.
        GameObject player = Make("Player", "Player", typeof(PlayerScript), typeof(Renderer), typeof(Collider));
        ((PlayerScript) player.GetComponent(typeof(PlayerScript))).sprites = new Material[]
        {
            new Material("left"), new Material("right"), new Material("leftUp"), new Material("rightUp")
        };
        Make("Floor", "Floor", typeof(Collider));
        NextRoomScript door = (NextRoomScript) Make("Door", "Untagged", typeof(NextRoomScript), typeof(Collider)).GetComponent(typeof(NextRoomScript));
        door.sceneIndex = level + 1;
        door.isLastLevel = level == 4;
        if (level == 0)
        {
            Make("Highscores", "Untagged", typeof(showHighscoresScript));
            Make("Music", "Music", typeof(MusicScript));
            return;
        }
        Make("Ball", "Enemy", typeof(AIScript), typeof(Rigidbody), typeof(Renderer), typeof(Collider));
        Make("Spike", "Spike", typeof(Collider));
        Make("gSwitch", "gSwitch", typeof(Collider));
        Make("tSwitch", "tSwitch", typeof(tSwitchScript), typeof(Renderer), typeof(Collider));
        ((BackgroundScript) Make("Background", "Untagged", typeof(BackgroundScript)).GetComponent(typeof(BackgroundScript))).rSpeed = 0.5f;
        if (level == 1)
        {
            Make("Time", "Time", typeof(timeScript));
            Make("GUIInGame", "GUIInGame", typeof(CheckScoreScript));
        }
    }

    // An object of the level; a Renderer gets a blank Material named after the object.
    static GameObject Make(string name, string tag, params Type[] componentTypes)
    {
        // Components are added in the order given, which is also the order SendMessage calls them
        // in.
        GameObject o = new GameObject(name);
        o.tag = tag;
        foreach (Type t in componentTypes)
        {
            Component c = o.AddComponent(t);
            if (c is Renderer)
            {
                ((Renderer) c).material = new Material(name);
            }
        }
        return o;
    }
}
