// A plain stand-in for the Unity engine, not a rebuild: only the types and members that the game's
// scripts call, with the plain behaviour they need, and the few that the start calls to play the
// engine's part (a new scene, keys pressed and released, the end of a frame, a physics step).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public float magnitude => MathF.Sqrt(Dot(this, this));
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color gray => new Color(.5f, .5f, .5f);
        public override string ToString() => $"({r:F2}, {g:F2}, {b:F2})";
    }

    public class Material
    {
        public Color color;
        /// <summary>
        /// Only "_Color" is stored and any other property name is ignored, while Unity keeps every
        /// named property.
        /// </summary>
        public void SetColor(string name, Color value) { if (name == "_Color") color = value; }
    }

    public class GameObject
    {
        // Every GameObject created is in the scene, in the order created; Application.NewScene empties it.
        public static readonly List<GameObject> scene = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        public string name, tag;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake is sent on adding a component here, unlike Unity, which calls it at once;
            // Game sends Awake and Start itself.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // Calls the method of that name, private ones too, on each of this object's behaviours that has it.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>())
            {
                var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // An object with no receiver is silently skipped, where Unity's default
                // SendMessage logs an error.
                method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 forward { get; private set; } = Vector3.forward;
        public Vector3 right => new Vector3(forward.z, 0, -forward.x).normalized;
        public void LookAt(Transform target) => forward = (target.position - position).normalized;
        public Vector3 TransformDirection(Vector3 v) => right * v.x + new Vector3(0, v.y, 0) + forward * v.z;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];
        public Color startColor, endColor;
        public int numPositions { get => positions.Length; set => Array.Resize(ref positions, value); }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    // A sphere around its object's position.
    public class Collider : Component
    {
        public float radius = .5f;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// No gravity here: bodies move only by added forces, while a Unity Rigidbody falls by
        /// default.
        /// </summary>
        internal Vector3 force;
        public Vector3 velocity;
        public void AddForce(Vector3 force) => this.force += force;
    }

    public class CharacterController : Component
    {
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public static class Physics
    {
        static List<T> All<T>() where T : Component =>
            GameObject.scene.Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();

        // The nearest collider that the ray enters within maxDistance; one that it starts inside is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            direction = direction.normalized;
            foreach (var collider in All<Collider>())
            {
                Vector3 toCentre = collider.transform.position - origin;
                float along = Vector3.Dot(toCentre, direction);
                float radius2 = collider.radius * collider.radius;
                float miss2 = Vector3.Dot(toCentre, toCentre) - along * along;
                if (Vector3.Dot(toCentre, toCentre) <= radius2 || miss2 > radius2) continue;
                float enter = along - MathF.Sqrt(radius2 - miss2);
                if (enter >= 0 && enter <= maxDistance)
                {
                    maxDistance = enter;
                    hit.collider = collider;
                }
            }
            return hit.collider != null;
        }

        // One manual step: bodies move by the forces added since the last step (mass 1, no drag),
        // then both objects of each overlapping pair of colliders get OnCollisionStay.
        public static void Simulate(float step)
        {
            foreach (var body in All<Rigidbody>())
            {
                body.velocity += body.force * step;
                body.force = Vector3.zero;
                body.transform.position += body.velocity * step;
            }
            var colliders = All<Collider>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    GameObject a = colliders[i].gameObject, b = colliders[j].gameObject;
                    // Any two overlapping colliders get the message here, even with no Rigidbody
                    // on either, which Unity requires.
                    if ((a.transform.position - b.transform.position).magnitude >= colliders[i].radius + colliders[j].radius) continue;
                    a.SendMessage("OnCollisionStay", new Collision { gameObject = b });
                    b.SendMessage("OnCollisionStay", new Collision { gameObject = a });
                }
        }
    }

    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        public static void Press(string key) { if (held.Add(key)) down.Add(key); }
        public static void Release(string key) { if (held.Remove(key)) up.Add(key); }
        public static void EndFrame() { down.Clear(); up.Clear(); }
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetKeyUp(string name) => up.Contains(name);
        /// <summary>
        /// Keys give -1, 0 or 1 at once, without Unity's smoothing; any name but "Horizontal" reads
        /// up and down.
        /// </summary>
        public static float GetAxis(string axisName) =>
            axisName == "Horizontal" ? Held("right") - Held("left") : Held("up") - Held("down");
        static int Held(string key) => held.Contains(key) ? 1 : 0;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string loadedLevelName;

        // No scene is loaded here: the name asked for is recorded for the start.
        public static void LoadLevel(string name) => loadedLevelName = name;

        public static void NewScene()
        {
            GameObject.scene.Clear();
            Input.held.Clear();
            Input.EndFrame();
            loadedLevelName = null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
