// Stand-in for the Unity engine's player loop and services (Time, Input, Camera, Screen, Application,
// Resources, SceneManager, Debug, QualitySettings), written from the calls in src/: Unity itself can't
// run here. Engine runs one frame at a time for the host (see Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        static List<GameObject> scene = new List<GameObject>();
        static List<Component> awakeQueue = new List<Component>();
        static List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static string activeScene = "", pendingScene;
        internal static int frame;
        // Scaled time not yet taken by a physics step.
        static float physicsTime;
        const float FixedStep = 0.02f;

        internal static void Reset()
        {
            foreach (GameObject g in scene) g.destroyed = true;
            scene = new List<GameObject>(); awakeQueue = new List<Component>(); destroys = new List<(Object, float)>();
            coroutines = new List<Coroutine>(); contacts = new HashSet<(BoxCollider, BoxCollider)>();
            builders.Clear(); assets.Clear();
            activeScene = ""; pendingScene = null; frame = 0; physicsTime = 0;
            Time.Reset(); Input.Reset(); Screen.Reset();
            DG.Tweening.DOTween.Reset(); PrimeTween.Tween.Reset();
        }

        internal static void Register(GameObject g) => scene.Add(g);
        internal static IEnumerable<GameObject> SceneObjects() => scene.Where(g => !g.destroyed);

        internal static void MakePrefab(GameObject g)
        {
            g.isPrefab = true;
            scene.RemoveAll(x => ReferenceEquals(x, g));
            foreach (Transform child in g.transform) MakePrefab(child.gameObject);
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogException(e);
            }
        }

        internal static MethodInfo FindMessage(Type t, string name)
        {
            if (messages.TryGetValue((t, name), out MethodInfo m)) return m;
            for (Type k = t; k != null && m == null; k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return messages[(t, name)] = m;
        }

        internal static void QueueAwake(Component c) => awakeQueue.Add(c);

        // Awake runs once an object is in the scene and active; a prefab's components never wake.
        internal static void FlushAwake()
        {
            if (building) return;
            awakeQueue.RemoveAll(c => c.destroyed || c.gameObject.isPrefab);
            foreach (Component c in awakeQueue.ToArray())
            {
                if (!c.gameObject.activeInHierarchy) continue;
                awakeQueue.Remove(c);
                if (c is MonoBehaviour b && !b.awoken) { b.awoken = true; b.Send("Awake"); }
            }
        }

        // ---- Instantiate: copies the hierarchy, then points references inside it at the copies.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject root = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(root, null, map, pairs);
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            copy.name = root.name + "(Clone)";
            copy.transform.position = root.transform.position;
            copy.transform.rotation = root.transform.rotation;
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            building = wasBuilding;
            FlushAwake();
            return map[original];
        }

        static GameObject CopyTree(GameObject g, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var n = new GameObject(g.name) { tag = g.tag, active = g.active };
            map[g] = n;
            map[g.transform] = n.transform;
            n.transform.SetParent(parent, false);
            n.transform.localPosition = g.transform.localPosition;
            n.transform.localRotation = g.transform.localRotation;
            n.transform.localScale = g.transform.localScale;
            foreach (Component c in g.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component k = n.AddComponent(c.GetType());
                if (c is Behaviour b) ((Behaviour)k).enabled = b.enabled;
                map[c] = k;
                pairs.Add((c, k));
            }
            foreach (Transform child in g.transform) CopyTree(child.gameObject, n.transform, map, pairs);
            return n;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field not marked [NonSerialized] and not readonly is copied, private
            // ones included, unlike Unity's Instantiate, which copies only serialized fields and
            // leaves the rest at their initial values.
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly) f.SetValue(to, MapValue(f.GetValue(from), map));
        }

        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object n) ? n : o;
                case Array a:
                    Array copy = (Array)a.Clone();
                    if (!a.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map), i);
                    return copy;
                case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var l = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in list) l.Add(MapValue(e, map));
                    return l;
                // Other reference values, such as an instance of a nested [Serializable] class,
                // are shared between original and copy, where Unity gives the copy its own
                // instance.
                default: return v;
            }
        }

        internal static bool building;

        // ---- Destroy: takes effect at the end of the frame, after its delay in scaled time.
        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
            if (g != null && g.isPrefab) { Debug.LogError("Destroying assets is not permitted: " + obj.name); return; }
            destroys.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform) DestroyNow(child.gameObject);
                foreach (Component c in g.components) c.destroyed = true;
                g.transform.SetParent(null, false);
                g.destroyed = true;
                scene.RemoveAll(x => ReferenceEquals(x, g));
            }
            else if (obj is Component c) { c.destroyed = true; c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c)); }
            else obj.destroyed = true;
        }

        // ---- Coroutines
        internal static void Advance(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool moved = false;
                Guard(() => moved = top.MoveNext());
                if (!moved) { co.stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
                // A yielded Coroutine, or any value other than WaitForSeconds or an IEnumerator,
                // resumes the caller on the next frame; Unity would wait for a yielded Coroutine
                // to finish.
                co.waitUntil = cur is WaitForSeconds w ? Time.time + w.seconds : -1;
                co.resumeFrame = frame + 1;
                return;
            }
            co.done = true;
        }

        static void StepCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (frame >= co.resumeFrame && Time.time >= co.waitUntil) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- Contacts between box colliders, on the fixed physics step: one step per 0.02 s of scaled time,
        // with Time.deltaTime reading 0.02 inside it.
        static void StepPhysics()
        {
            float frameDelta = Time.deltaTime;
            physicsTime += frameDelta;
            while (physicsTime >= FixedStep - 1e-5f)
            {
                physicsTime -= FixedStep;
                Time.deltaTime = FixedStep;
                StepContacts();
            }
            Time.deltaTime = frameDelta;
        }

        static void StepContacts()
        {
            // What is destroyed at the end of this frame meets no other collider, as in the engine.
            var dying = new HashSet<Object>(destroys.Where(d => d.due <= Time.time).Select(d => d.obj));
            bool Dying(Transform t) => t != null && (dying.Contains(t.gameObject) || Dying(t.parent));
            BoxCollider[] all = scene.Where(g => !g.destroyed && g.activeInHierarchy && !Dying(g.transform))
                .SelectMany(g => g.components.OfType<BoxCollider>()).ToArray();
            // A sweep along x finds the overlaps; scene order names each pair the same way every frame.
            var boxes = all.Select(b => b.WorldBounds()).ToArray();
            int[] byX = Enumerable.Range(0, all.Length).OrderBy(i => boxes[i].min.x).ToArray();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int a = 0; a < byX.Length; a++)
                for (int b = a + 1; b < byX.Length && boxes[byX[b]].min.x <= boxes[byX[a]].max.x; b++)
                {
                    int i = Math.Min(byX[a], byX[b]), j = Math.Max(byX[a], byX[b]);
                    if (all[i].gameObject != all[j].gameObject && Overlap(boxes[i], boxes[j])) now.Add((all[i], all[j]));
                }
            // Only entering and staying are reported: a pair that stops overlapping sends no
            // OnCollisionExit, unlike Unity. Any two box colliders on different objects meet, with
            // no Rigidbody needed as Unity requires.
            foreach (var (a, b) in now)
            {
                if (a.destroyed || b.destroyed) continue;
                bool first = !contacts.Contains((a, b));
                foreach (var (self, other) in new[] { (a, b), (b, a) })
                {
                    var col = new Collision(other);
                    foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    {
                        if (m.destroyed) continue;
                        m.Send(first ? "OnCollisionEnter" : "OnCollisionStay", col);
                    }
                }
            }
            contacts = now;
        }

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y &&
            a.min.z <= b.max.z && b.min.z <= a.max.z;

        // ---- One frame
        internal static void Step(float seconds)
        {
            frame++;
            Time.Advance(seconds);
            FlushAwake();
            Input.BeginFrame();
            // Each pass takes the scripts of that moment and skips those that earlier calls disabled or removed.
            MonoBehaviour[] scripts() => scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
            foreach (MonoBehaviour b in scripts())
                if (!b.started && Live(b)) { b.started = true; b.Send("Start"); }
            // Update is the last message a script gets each frame; LateUpdate is never sent,
            // unlike Unity.
            foreach (MonoBehaviour b in scripts())
                if (b.started && Live(b)) b.Send("Update");
            StepCoroutines();
            DG.Tweening.DOTween.Step(Time.deltaTime);
            PrimeTween.Tween.Step(Time.deltaTime);
            foreach (Animator a in scene.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Animator>()).ToArray())
                a.ApplyRootMotion(Time.deltaTime);
            // Physics runs after Update, coroutines and tweens, whereas Unity runs its fixed steps
            // before Update; no FixedUpdate message is ever sent.
            StepPhysics();
            foreach (var d in destroys.ToArray())
                if (d.due <= Time.time) { destroys.Remove(d); DestroyNow(d.obj); }
            Input.EndFrame();
            if (pendingScene != null) OpenScene();
        }

        internal static void OpenScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject g in scene.ToArray()) if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
            scene.Clear(); destroys.Clear(); contacts.Clear(); coroutines.Clear();
            Input.Reset();
            activeScene = name;
            // Every root object is already gone when a missing builder is logged, leaving an empty
            // scene, unlike Unity, which keeps the open scene when a name can't be loaded.
            if (!builders.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' has no builder"); return; }
            building = true;
            try { Guard(build); }
            finally { building = false; }
            FlushAwake();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; private set; }
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Any frame length is taken whole, with no cap like Unity's maximumDeltaTime, so Step(1)
        /// at timeScale 1 gives deltaTime 1 and then 50 contact steps of 0.02 s.
        /// </summary>
        internal static void Advance(float seconds) { deltaTime = seconds * timeScale; time += deltaTime; }
        internal static void Reset() { deltaTime = 0; time = 0; timeScale = 1f; }
    }

    public enum KeyCode { Space = 32, Escape = 27 }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        static readonly HashSet<int> held = new HashSet<int>(), down = new HashSet<int>(), up = new HashSet<int>();
        static readonly HashSet<int> pendingDown = new HashSet<int>(), pendingUp = new HashSet<int>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), pendingKeys = new HashSet<KeyCode>();
        static GameObject hovered, pendingHover, pressed, pendingPress;
        static bool hoverChanged;

        public static bool GetMouseButtonDown(int button) => down.Contains(button);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        internal static void Press(GameObject target, int button) { pendingDown.Add(button); if (button == 0) pendingPress = target; }
        internal static void Release(int button) => pendingUp.Add(button);
        internal static void Key(KeyCode k) => pendingKeys.Add(k);
        internal static void Hover(GameObject target) { pendingHover = target; hoverChanged = true; }

        static void Send(GameObject g, string message)
        {
            if (g != null && g.activeInHierarchy) g.SendMessage(message);
        }

        // Input of the frame, and the OnMouse messages that it gives, before the scripts' Update.
        internal static void BeginFrame()
        {
            down.UnionWith(pendingDown); held.UnionWith(pendingDown); pendingDown.Clear();
            up.UnionWith(pendingUp); held.ExceptWith(pendingUp); pendingUp.Clear();
            keys.UnionWith(pendingKeys); pendingKeys.Clear();
            // Hover and press targets are whatever the host named, not what a raycast under
            // mousePosition hits as in Unity, so moving the mouse alone changes no OnMouse
            // message.
            if (hoverChanged && hovered != pendingHover)
            {
                Send(hovered, "OnMouseExit");
                hovered = pendingHover;
                Send(hovered, "OnMouseEnter");
            }
            hoverChanged = false;
            Send(hovered, "OnMouseOver");
            if (pressed != null && held.Contains(0) && !down.Contains(0)) Send(pressed, "OnMouseDrag");
            if (down.Contains(0)) { pressed = pendingPress; Send(pressed, "OnMouseDown"); }
            if (up.Contains(0) && pressed != null) { GameObject p = pressed; pressed = null; Send(p, "OnMouseUp"); }
        }

        internal static void EndFrame() { down.Clear(); up.Clear(); keys.Clear(); }

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); pendingDown.Clear(); pendingUp.Clear(); keys.Clear(); pendingKeys.Clear();
            hovered = pendingHover = pressed = pendingPress = null; hoverChanged = false;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        public static Camera main => Engine.SceneObjects()
            .Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float UnitsPerPixel => 2f * orthographicSize / Screen.height;

        /// <summary>
        /// The camera is taken as orthographic and unrotated, facing +z, whatever its settings,
        /// unlike Unity; with orthographicSize 5 and a 720-pixel-high screen, one pixel spans
        /// 10/720 units.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; private set; }
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }
        internal static void Reset() { width = 1280; height = 720; fullScreen = false; }
    }

    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, LinuxPlayer = 13 }

    public static class Application
    {
        internal static string dataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "LawnCards");
        /// <summary>
        /// Here persistentDataPath is the same folder as dataPath, under the system temp folder
        /// unless the host sets it, and it is created on every read, unlike Unity's separate
        /// folders.
        /// </summary>
        public static string persistentDataPath { get { Directory.CreateDirectory(dataPath); return dataPath; } }
        public static int targetFrameRate { get; set; } = -1;
        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer :
            OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
    }

    public static class QualitySettings { public static int vSyncCount { get; set; } = 1; }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.Error.WriteLine(e);
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object =>
            Engine.assets.TryGetValue(path, out Object a) ? a as T : null;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name { get; internal set; } }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
