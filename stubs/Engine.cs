// The engine's stand-in: a plain replacement of the Unity engine, with only the members the game's
// scripts call and the frame loop (Engine) that the host's part drives. It is not the engine.
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public static T FindObjectOfType<T>()
    {
        return Engine.Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    /// <summary>
    /// Unity names the copy with a "(Clone)" suffix and keeps the original's active state. This
    /// stub keeps the original name and makes the copy active even when the original is inactive.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        foreach (var component in original.components.Skip(1))
        {
            var clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        Engine.Send(copy, "Awake");
        return copy;
    }

    /// <summary>
    /// Unity delays destruction until after the current Update loop, but this stub removes the
    /// object from Engine.Objects at once, so lookups later in the same frame no longer find it.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
        obj.destroyed = true;
        Engine.Objects.Remove(obj);
    }
}

public class GameObject : Object
{
    public string name;
    public string tag = "Untagged";
    public bool activeSelf = true;
    internal bool destroyed;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.Objects.Add(this);
    }

    public Transform transform => (Transform)components[0];

    /// <summary>
    /// Unlike Unity, which sends OnEnable or OnDisable when the active state changes, this stub
    /// only sets the flag.
    /// </summary>
    public void SetActive(bool value)
    {
        activeSelf = value;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
}

public class MonoBehaviour : Component
{
    public bool enabled = true;
    internal bool started;

    public void Invoke(string methodName, float time)
    {
        Engine.Invokes.Add((this, methodName, Engine.GameTime + time));
    }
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

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
}

public struct Quaternion
{
}

public enum ForceMode { Force, VelocityChange }

public class Rigidbody : Component
{
    public Vector3 velocity;
    public Vector3 position => transform.position;

    // Mass is 1: a force adds itself times the fixed step, a velocity change adds itself.
    public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
    {
        float k = mode == ForceMode.Force ? Time.fixedDeltaTime : 1f;
        velocity += new Vector3(x * k, y * k, z * k);
    }
}

public class Collider : Component
{
    public bool isTrigger;
    public Vector3 size = new Vector3(1, 1, 1);
}

public class Collision
{
    public GameObject gameObject;
}

public enum KeyCode { Escape }

public static class Input
{
    internal static ICollection<string> held = new string[0];
    internal static bool pressed;

    public static bool anyKeyDown => pressed && held.Count > 0;

    public static bool GetKey(string name) => held.Contains(name);

    public static bool GetKeyDown(KeyCode key) => pressed && held.Contains(key.ToString().ToLower());
}

public static class Time
{
    public static float deltaTime;
    public static float timeScale = 1f;
    public static float fixedDeltaTime = 0.02f;
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
    public static CursorLockMode lockState;
    public static bool visible = true;
}

public static class Application
{
    public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");
    public static bool quitting;

    public static void Quit()
    {
        quitting = true;
    }
}

// The frame loop: the host gives the build list (each scene's name and layout), loads a scene
// and runs frames with the keys held.
public static class Engine
{
    public static List<GameObject> Objects = new();
    public static List<(string name, Action layout)> Scenes = new();
    internal static List<(MonoBehaviour owner, string method, double due)> Invokes = new();
    internal static double GameTime, FixedTime;
    internal static int Active, Pending = -1;
    static HashSet<(Collider, Collider)> contacts = new();

    public static void Load(int index)
    {
        Objects.Clear();
        Invokes.Clear();
        contacts.Clear();
        Active = index;
        Pending = -1;
        Scenes[index].layout();
        SendAll("Awake");
    }

    public static void Frame(ICollection<string> keys, bool pressed)
    {
        Input.held = keys;
        Input.pressed = pressed;
        foreach (var b in Objects.ToList().SelectMany(Live).Where(b => !b.started))
        {
            b.started = true;
            Call(b, "Start");
        }
        GameTime += 0.02 * Time.timeScale;
        while (FixedTime + Time.fixedDeltaTime <= GameTime + 1e-6)
        {
            FixedTime += Time.fixedDeltaTime;
            Time.deltaTime = Time.fixedDeltaTime;
            SendAll("FixedUpdate");
            Physics();
        }
        Time.deltaTime = 0.02f * Time.timeScale;
        SendAll("Update");
        foreach (var i in Invokes.Where(i => i.due <= GameTime + 1e-6).ToList())
        {
            Invokes.Remove(i);
            if (!i.owner.gameObject.destroyed)
            {
                Call(i.owner, i.method);
            }
        }
        if (Pending >= 0)
        {
            Load(Pending);
        }
    }

    static IEnumerable<MonoBehaviour> Live(GameObject o)
    {
        return o.components.OfType<MonoBehaviour>().ToList().Where(b => o.activeSelf && !o.destroyed && b.enabled);
    }

    static void Call(MonoBehaviour b, string message, params object[] args)
    {
        var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        b.GetType().GetMethod(message, flags)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    internal static void Send(GameObject o, string message, params object[] args)
    {
        foreach (var b in Live(o))
        {
            Call(b, message, args);
        }
    }

    static void SendAll(string message)
    {
        Objects.ToList().ForEach(o => Send(o, message));
    }

    static bool Apart(float a, float b, float sizes) => Math.Abs(a - b) >= sizes / 2;

    // Each rigidbody falls, moves by its velocity and is tested against the other colliders as
    // boxes: coming down onto a solid top it rests there; a new overlap sends the messages.
    static void Physics()
    {
        float dt = Time.fixedDeltaTime;
        var colliders = Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
        foreach (var rb in Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null).ToList())
        {
            var me = rb.GetComponent<Collider>();
            var p = rb.transform;
            float bottom = p.position.y - me.size.y / 2;
            rb.velocity.y -= 9.81f * dt;
            p.position += new Vector3(rb.velocity.x * dt, rb.velocity.y * dt, rb.velocity.z * dt);
            foreach (var other in colliders.Where(c => c != me && !c.gameObject.destroyed))
            {
                var o = other.transform.position;
                if (Apart(p.position.x, o.x, me.size.x + other.size.x) || Apart(p.position.y, o.y, me.size.y + other.size.y)
                    || Apart(p.position.z, o.z, me.size.z + other.size.z))
                {
                    contacts.Remove((me, other));
                    continue;
                }
                float top = o.y + other.size.y / 2;
                if (!other.isTrigger && bottom >= top - 1e-3f)
                {
                    p.position.y = top + me.size.y / 2;
                    rb.velocity.y = 0;
                }
                if (!contacts.Add((me, other)))
                {
                    continue;
                }
                if (me.isTrigger || other.isTrigger)
                {
                    Send(me.gameObject, "OnTriggerEnter", other);
                    Send(other.gameObject, "OnTriggerEnter", me);
                }
                else
                {
                    Send(me.gameObject, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
                    Send(other.gameObject, "OnCollisionEnter", new Collision { gameObject = me.gameObject });
                }
            }
        }
    }
}
