// Stand-in for the Unity engine's player loop: it keeps the scene, calls the scripts' event
// functions frame by frame, runs coroutines, and carries out Destroy and Instantiate. Whoever
// hosts the scripts (the example, the tests) builds the scene, runs frames with Engine.Frame and
// sends the clicks, touches and triggers that input and physics would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

        /// <summary>Empties the scene and the engine's state; saved settings stay.</summary>
        public static void Reset()
        {
            objects.Clear();
            scripts.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            loads.Clear();
            Time.Reset();
            Input.Reset();
            // In this stub the screen size is fixed at 1120 by 630, unlike Unity, which reports
            // the real display.
            Screen.width = 1120;
            Screen.height = 630;
            Application.Reset();
            RenderSettings.skybox = null;
            AndroidBridge.calls.Clear();
        }

        /// <summary>Takes a built object out of the scene, as a prefab that Instantiate copies.</summary>
        public static GameObject MakePrefab(GameObject root)
        {
            foreach (GameObject g in Hierarchy(root))
            {
                objects.Remove(g);
                scripts.RemoveAll(s => s.owner == g);
            }
            return root;
        }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float seconds = 1f / 60)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour s in scripts.ToList())
            {
                if (s.destroyed) continue;
                bool active = s.owner.activeInHierarchy;
                // In this stub Awake runs at the next Frame for each script on an active object.
                // Unity calls it at once inside AddComponent or Instantiate.
                if (active && !s.awoken) { s.awoken = true; Call(s, "Awake"); }
                bool live = active && s.enabled;
                if (live && !s.live) { s.live = true; Call(s, "OnEnable"); }
                else if (!live && s.live) { s.live = false; Call(s, "OnDisable"); }
            }
            foreach (MonoBehaviour s in scripts.ToList())
                if (Live(s) && !s.started) { s.started = true; Call(s, "Start"); }
            // In this stub FixedUpdate runs exactly once per Frame whatever its length, unlike
            // Unity, which runs it zero or more times at a fixed step.
            Phase("FixedUpdate");
            Phase("Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.owner.activeInHierarchy) { c.done = true; coroutines.Remove(c); }
                else if (c.Ready()) Advance(c);
            }
            Phase("LateUpdate");
            // In this stub OnGUI gets only a Layout and a Repaint event each frame; Unity also
            // sends input events such as mouse and key presses.
            foreach (EventType type in new[] { EventType.Layout, EventType.Repaint })
            {
                Event.current = new Event { type = type };
                Phase("OnGUI");
            }
            foreach (AsyncOperation load in loads.ToList()) load.Step();
            Input.EndFrame();
            FlushDestroys();
        }

        public static void Frames(int count, float seconds = 1f / 60)
        {
            for (int i = 0; i < count; i++) Frame(seconds);
        }

        static bool Live(MonoBehaviour s) => !s.destroyed && s.live && s.enabled && s.owner.activeInHierarchy;

        static void Phase(string method)
        {
            foreach (MonoBehaviour s in scripts.ToList())
                if (s.started && Live(s)) Call(s, method);
        }

        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>Calls a script's method by name; an exception is logged and play goes on.</summary>
        internal static void Call(MonoBehaviour script, string name, object value = null)
        {
            Type type = script.GetType();
            if (!methodCache.TryGetValue((type, name), out MethodInfo[] candidates))
                methodCache[(type, name)] = candidates = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
            MethodInfo method = candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && value != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                ?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0)
                ?? candidates.FirstOrDefault(m => value == null);
            if (method == null) return;
            try
            {
                object result = method.Invoke(script, method.GetParameters().Length == 1 ? new[] { value } : null);
                if (result is IEnumerator routine) StartCoroutine(script, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log($"{e.InnerException?.GetType().Name}: {e.InnerException?.Message} ({type.Name}.{name})");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            Advance(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.Log($"{e.GetType().Name}: {e.Message} (coroutine of {c.owner.GetType().Name})"); more = false; }
            if (!more) { c.done = true; coroutines.Remove(c); return; }
            c.waitingOn = c.routine.Current;
            c.yieldFrame = Time.frameCount;
            c.yieldTime = Time.time;
        }

        internal static void Destroy(Object obj)
        {
            if (!(obj is null) && !obj.destroyed && !pendingDestroys.Contains(obj)) pendingDestroys.Add(obj);
        }

        static void FlushDestroys()
        {
            while (pendingDestroys.Count > 0)
            {
                Object obj = pendingDestroys[0];
                pendingDestroys.RemoveAt(0);
                if (obj.destroyed) continue;
                if (obj is GameObject root)
                {
                    List<GameObject> all = Hierarchy(root).ToList();
                    List<MonoBehaviour> owned = all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
                    foreach (MonoBehaviour s in owned.Where(s => s.live)) { s.live = false; Call(s, "OnDisable"); }
                    foreach (MonoBehaviour s in owned.Where(s => s.awoken)) Call(s, "OnDestroy");
                    root.transform.SetParentLocal(null);
                    foreach (GameObject g in all)
                    {
                        g.destroyed = true;
                        foreach (Component c in g.components) c.destroyed = true;
                        objects.Remove(g);
                    }
                    scripts.RemoveAll(s => s.destroyed);
                }
                else if (obj is Component component)
                {
                    if (component is MonoBehaviour s && s.awoken) Call(s, "OnDestroy");
                    component.destroyed = true;
                    component.owner.components.Remove(component);
                    scripts.Remove(component as MonoBehaviour);
                }
                else obj.destroyed = true;
            }
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
                foreach (GameObject g in Hierarchy(child.gameObject))
                    yield return g;
        }

        internal static object Create(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>Copies a GameObject with its children and components: each component a new
        /// instance with its saved fields copied, and references into the copied hierarchy
        /// pointed at the copies, in arrays too.</summary>
        internal static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            return copy;
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeFlag = source.activeFlag };
            map[source] = copy;
            map[source.transform] = copy.transform;
            // In this stub a copy takes position and rotation but not scale, unlike Unity's
            // Instantiate, which copies the whole transform.
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, map).transform.SetParentLocal(copy.transform);
            return copy;
        }

        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            if (source is Behaviour b) ((Behaviour)target).enabled = b.enabled;
            bool script = source is MonoBehaviour;
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (script && !f.IsPublic) continue;
                    object value = f.GetValue(source);
                    if (value is Object o) f.SetValue(target, map.TryGetValue(o, out Object mapped) ? mapped : o);
                    else if (value is System.Array array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        var copy = System.Array.CreateInstance(f.FieldType.GetElementType(), array.Length);
                        for (int i = 0; i < array.Length; i++)
                        {
                            var item = (Object)array.GetValue(i);
                            copy.SetValue(!(item is null) && map.TryGetValue(item, out Object m) ? m : item, i);
                        }
                        f.SetValue(target, copy);
                    }
                    else if (value is null || value is string || f.FieldType.IsValueType || value is System.Array)
                        f.SetValue(target, value is System.Array a ? a.Clone() : value);
                }
        }

        internal static IEnumerable<T> All<T>() where T : Component =>
            objects.Where(g => !g.destroyed).SelectMany(g => g.components).OfType<T>();
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitingOn;
        internal int yieldFrame;
        internal float yieldTime;
        internal bool done;

        internal bool Ready() => waitingOn switch
        {
            WaitForSeconds w => Time.time - yieldTime >= w.seconds,
            Coroutine c => c.done,
            AsyncOperation a => a.isDone,
            _ => Time.frameCount > yieldFrame,
        };
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A level load: progress rises over a few frames, then it is done.</summary>
    public sealed class AsyncOperation : YieldInstruction
    {
        internal string level;
        int frames;
        public float progress => Math.Min(frames * 0.3f, 0.9f);
        public bool isDone { get; private set; }

        internal void Step()
        {
            // In this stub a load is done on its fourth Step and then only sets
            // Application.loadedLevelName. Unlike Unity, no scene is replaced, so the host resets
            // and builds the next one itself.
            if (++frames < 4) return;
            isDone = true;
            Engine.loads.Remove(this);
            Application.loadedLevelName = level;
        }
    }
}
