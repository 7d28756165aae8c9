// A plain stand-in for the Unity engine and TextMeshPro, written from what src/, the example and the
// tests call; it is not the engine. Its PlayerLoop runs one fixed 0.02 s step a frame and calls the
// scripts' message methods by name. Left out: rendering, audio, scenes and assets, parenting,
// rotation physics, friction, bodies pushing each other, axis smoothing and the real input devices
// (the example and the tests feed Input.held and Input.axes).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 up => new Vector2(0, 1);

        public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);

        internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        internal static int frames;

        /// <summary>
        /// This stub gives a fixed 0.02 in Update as well as in FixedUpdate. In Unity, deltaTime in
        /// Update is the real frame time, and only fixedDeltaTime (0.02 by default) is steady.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => frames * deltaTime;
    }

    public enum KeyCode { Space, A, D, F, Z, Return, RightShift }
    public enum ForceMode { Force, Impulse }
    public enum Space { World }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class Range : Attribute { public Range(float min, float max) { } }
    public class Tooltip : Attribute { public Tooltip(string tooltip) { } }
    public class Header : Attribute { public Header(string header) { } }
    public class HideInInspector : Attribute { }

    public class Object
    {
        /// <summary>
        /// This stub ignores parent and worldPositionStays and leaves the copy at the scene root,
        /// whereas Unity parents it under parent. Components are copied with MemberwiseClone, so
        /// any field holding an object reference shares that object with the original.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = original.transform.position;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                copy.Attach(component.Copy());
            }
            return copy;
        }

        /// <summary>
        /// This stub can only destroy a GameObject: passing a component throws
        /// InvalidCastException, whereas Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t) => PlayerLoop.doomed.Add(((GameObject)obj, Time.time + t));
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A prefab stays out of the scene; Instantiate copies it in.</summary>
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            Attach(transform);
            if (!prefab) PlayerLoop.scene.Add(this);
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            foreach (RequireComponent required in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.type.IsInstanceOfType)) Attach((Component)Activator.CreateInstance(required.type));
            }
            return Attach(new T());
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;
        /// <summary>
        /// In this stub any tag string works and an unmatched one gives null. Unity gives null only
        /// for a defined tag with no match, and throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => PlayerLoop.scene.FirstOrDefault(g => g.CompareTag(tag));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        /// <summary>
        /// In this stub the angles simply add up, so they can leave 0..360, whereas Unity reports
        /// eulerAngles within 0..360.
        /// </summary>
        public void Rotate(Vector3 eulers) => eulerAngles += eulers;
        public void Translate(Vector3 translation, Space relativeTo) => position += translation;
    }

    public class MonoBehaviour : Component { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;
        internal Vector3 impulse, force;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse) impulse += force;
            else this.force += force;
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(Vector3 center, BoxCollider other)
        {
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(center[i] - other.transform.position[i]) >= (size[i] + other.size[i]) / 2) return false;
            }
            return true;
        }
    }

    public class Collision
    {
        public readonly GameObject gameObject;
        internal Collision(GameObject gameObject) { this.gameObject = gameObject; }
    }

    public static class Physics
    {
        /// <summary>The ray is taken as its bounding box, which is exact for the axis-aligned rays cast here.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            var ray = new BoxCollider { size = new Vector3(Math.Abs(direction.x), Math.Abs(direction.y), Math.Abs(direction.z)) * maxDistance };
            return PlayerLoop.Boxes().Any(box => (layerMask & 1 << box.gameObject.layer) != 0 && ray.Overlaps(origin + direction * (maxDistance / 2), box));
        }
    }

    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
    }

    /// <summary>The engine's frame: Start, FixedUpdate, the physics step, Update, then Destroy.</summary>
    public static class PlayerLoop
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(GameObject obj, float at)> doomed = new List<(GameObject, float)>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        public static void Clear()
        {
            scene.Clear();
            doomed.Clear();
            started.Clear();
            touching.Clear();
            Input.held.Clear();
            Input.heldBefore.Clear();
            Input.axes.Clear();
            Time.frames = 0;
        }

        public static void Frame()
        {
            foreach (var behaviour in Behaviours().Where(started.Add).ToList()) Send(behaviour, "Start");
            foreach (var behaviour in Behaviours()) Send(behaviour, "FixedUpdate");
            Simulate();
            foreach (var behaviour in Behaviours()) Send(behaviour, "Update");

            Time.frames++;
            Input.heldBefore.Clear();
            Input.heldBefore.UnionWith(Input.held);
            scene.RemoveAll(g => doomed.Any(d => d.obj == g && d.at <= Time.time));
            doomed.RemoveAll(d => d.at <= Time.time);
        }

        internal static List<BoxCollider> Boxes() => scene.SelectMany(g => g.components.OfType<BoxCollider>()).ToList();

        static List<MonoBehaviour> Behaviours() => scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Send(Component target, string message, params object[] args)
        {
            target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
        }

        /// <summary>
        /// Forces added since the last step change each body's velocity, then it moves; a body that runs
        /// into a solid collider with no Rigidbody loses its vertical move and speed. Pairs that begin
        /// to overlap get OnTriggerEnter, or OnCollisionEnter where neither is a trigger.
        /// </summary>
        static void Simulate()
        {
            var boxes = Boxes();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (var body in scene.Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null).ToList())
            {
                body.velocity += (body.impulse + body.force * Time.deltaTime) * (1 / body.mass);
                body.impulse = body.force = Vector3.zero;
                if (body.useGravity) body.velocity.y -= 9.81f * Time.deltaTime;

                var from = body.transform.position;
                var to = from + body.velocity * Time.deltaTime;
                var box = body.GetComponent<BoxCollider>();
                foreach (var other in boxes)
                {
                    if (box == null || other.gameObject == body.gameObject || !box.Overlaps(to, other)) continue;
                    now.Add((box, other));
                    now.Add((other, box));
                    if (!box.isTrigger && !other.isTrigger && other.GetComponent<Rigidbody>() == null)
                    {
                        to.y = from.y;
                        body.velocity.y = 0;
                    }
                }
                body.transform.position = to;
            }

            foreach (var (self, other) in now.Except(touching).ToList())
            {
                foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>())
                {
                    if (self.isTrigger || other.isTrigger) Send(behaviour, "OnTriggerEnter", other);
                    else Send(behaviour, "OnCollisionEnter", new Collision(other.gameObject));
                }
            }
            touching = now;
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
