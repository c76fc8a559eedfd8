// The host's side of the Unity stand-in: what the engine would do around the scripts (run frames,
// build scenes, hold assets and prefabs, feed the mouse and keys). Used by the example and the tests.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float Frame = 1f / 60f;

        // One frame of the player loop.
        public static void Step(float seconds = Frame) => Engine.Step(seconds);

        // Runs frames of 1/60 s for this many seconds of real (unscaled) time.
        public static void Wait(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += Frame) Engine.Step(Frame);
        }

        public static void RegisterScene(string name, Action build) => Engine.builders[name] = build;
        public static void RegisterAsset(string path, Object asset) => Engine.assets[path] = asset;

        // Takes the object and its children out of the scene: an asset to instantiate.
        public static GameObject MakePrefab(GameObject g) { Engine.MakePrefab(g); return g; }

        public static void SetSaveFolder(string path) => Application.dataPath = path;

        public static void MoveMouse(Vector3 world)
        {
            Camera cam = Camera.main;
            Input.mousePosition = cam == null ? world : cam.WorldToScreenPoint(world);
        }

        // The mouse comes over this object (null: over nothing).
        public static void Hover(GameObject target) => Input.Hover(target);
        public static void Press(GameObject target, int button = 0) => Input.Press(target, button);
        public static void Release(int button = 0) => Input.Release(button);
        public static void PressKey(KeyCode key) => Input.Key(key);

        // Clears the engine and, as a new play session does, the scripts' static fields.
        public static void Reset()
        {
            Engine.Reset();
            foreach (Type t in AppDomain.CurrentDomain.GetAssemblies().Where(a => a != typeof(Host).Assembly)
                         .SelectMany(a => a.GetTypes()).Where(t => t.IsSubclassOf(typeof(MonoBehaviour))))
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                t.TypeInitializer?.Invoke(null, null);
            }
        }
    }
}
