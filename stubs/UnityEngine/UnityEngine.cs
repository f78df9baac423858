// Stands in for the Unity engine's UnityEngine API. It is not Unity: it holds only what the
// bradaren scripts call, plus what the example host and the tests use to drive them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public bool survivesLoad;

        /// <summary>
        /// Removes the object at once, so later finds in the same frame miss it; Unity delays
        /// destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is Component)
            {
                ((Component) o).gameObject.components.Remove((Component) o);
            }
            GameObject.scene.Remove(o as GameObject);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            o.survivesLoad = true;
        }
    }

    public class GameObject : Object
    {
        // The live objects of the scene, oldest first.
        public static List<GameObject> scene = new List<GameObject>();
        public string tag = "Untagged";
        public Transform transform;
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform) AddComponent(typeof(Transform));
            scene.Add(this);
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component) Activator.CreateInstance(componentType);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public static GameObject Find(string name)
        {
            return scene.FindLast(o => o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return scene.FindLast(o => o.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return scene.FindAll(o => o.tag == tag).ToArray();
        }

        // Calls the method of that name on each script of the object, with the value if it takes one.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (m != null)
                {
                    m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Renderer renderer => (Renderer) gameObject.GetComponent(typeof(Renderer));
        public Rigidbody rigidbody => (Rigidbody) gameObject.GetComponent(typeof(Rigidbody));
        public Collider collider => (Collider) gameObject.GetComponent(typeof(Collider));
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Rotation is a Vector3 of Euler angles here, unlike Unity, where Transform.rotation is a
    /// Quaternion and Rotate turns in local space.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        // Euler angles in degrees.
        public Vector3 rotation;

        /// <summary>
        /// Adds in world space; Unity's Translate(Vector3) moves along the object's own axes by
        /// default.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }

        public void Rotate(Vector3 eulerAngles)
        {
            rotation = rotation + eulerAngles;
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>
        /// Changes velocity at once by force × deltaTime, ignoring mass and the object's rotation;
        /// Unity applies the force in local space through the physics step.
        /// </summary>
        public void AddRelativeForce(Vector3 force)
        {
            velocity = velocity + force * Time.deltaTime;
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;

        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);

        public Material(string name)
        {
            this.name = name;
        }
    }

    public class GUISkin : Object
    {
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")";
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0, 1);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1);

        public override string ToString()
        {
            return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class Mathf
    {
        public static float Round(float f)
        {
            return (float) Math.Round(f);
        }
    }

    public class Screen
    {
        public static int width = 1024;
        public static int height = 768;
    }

    public class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public class Time
    {
        // One frame of 1/60 s.
        public static float deltaTime = 1f / 60;
    }

    public class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Application
    {
        public static int loadedLevel;
        // The level asked for in this frame, loaded by the host after it; -1 for none.
        public static int levelToLoad = -1;

        public static void LoadLevel(int index)
        {
            levelToLoad = index;
        }
    }

    public enum KeyCode
    {
        A,
        D,
        Space
    }

    public class Input
    {
        // The keys held this frame and the frame before, set by the host.
        public static List<KeyCode> keys = new List<KeyCode>();
        public static List<KeyCode> lastKeys = new List<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key) && !lastKeys.Contains(key);
        }

        /// <summary>
        /// Returns -1, 0 or 1 straight from the keys; Unity smooths keyboard axes over time.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (axisName != "Horizontal")
            {
                return 0;
            }
            return (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
        }
    }

    public class GUI
    {
        public static GUISkin skin;
        // What this frame's GUI showed, what was typed and whether the mouse clicked: read and set by the host.
        public static List<string> shown = new List<string>();
        public static string typed = string.Empty;
        public static bool clicked;

        public static void Label(Rect position, string text)
        {
            shown.Add(text);
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            text = text + typed;
            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }
            shown.Add(text);
            return text;
        }

        public static bool Button(Rect position, string text)
        {
            shown.Add(text);
            return clicked;
        }
    }
}
