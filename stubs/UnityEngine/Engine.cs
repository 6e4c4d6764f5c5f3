// Stand-in for Unity's player loop (Unity is not here): the stand-in-only Engine runs frames, messages, coroutines, Instantiate and Destroy; and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Here this always equals deltaTime, whereas Unity returns a smoothed average of recent
        /// deltaTime values.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float timeScale { get; set; } = 1;
    }

    public static class Engine
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Object> pending = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> cloneFields = new Dictionary<Type, FieldInfo[]>();
        static int frame;
        static float fixedLeft;

        // One frame: FixedUpdate steps, Start, Update, coroutines, LateUpdate, image effects, end-of-frame coroutines, destroys.
        public static void Frame(float seconds = 1f / 60f)
        {
            Flush();
            frame++;
            Input.NextFrame();
            float dt = seconds * Time.timeScale;
            Starts();
            // The physics step is fixed at 0.02 seconds with no Time.fixedDeltaTime to change it,
            // and during FixedUpdate Time.time still holds the previous frame's value, whereas
            // Unity lets the step be set and reports Time.fixedTime inside FixedUpdate.
            for (fixedLeft += dt; fixedLeft >= 0.02f - 1e-5f; fixedLeft -= 0.02f)
            {
                Time.deltaTime = 0.02f;
                Call("FixedUpdate");
            }
            Time.time += dt;
            Time.deltaTime = dt;
            Starts();
            Call("Update");
            Resume(false);
            Call("LateUpdate");
            Render();
            Resume(true);
            Flush();
        }

        public static void Run(float seconds, float step = 1f / 60f)
        {
            for (int i = 0, n = (int)Math.Ceiling(seconds / step - 1e-4); i < n; i++) Frame(step);
        }

        // Destroys every scene object now and puts time, input, scene and settings back to their defaults (not PlayerPrefs).
        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.tr.parent == null).ToArray()) Kill(g);
            objects.Clear(); routines.Clear(); pending.Clear();
            frame = 0; fixedLeft = 0;
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
            Input.Reset(); SceneManager.Reset(); RenderSettings.Reset(); Screen.Reset(); Resources.Reset();
            EventSystem.current = null; RenderTexture.active = null;
        }

        // Sets a serialized field (any access, any base class) by name, as loading a scene would.
        public static void SetField(object target, string fieldName, object value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(fieldName, All);
                if (f == null) continue;
                if (value is IConvertible && (f.FieldType.IsPrimitive || f.FieldType.IsEnum) && value.GetType() != f.FieldType)
                    value = f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, value) : Convert.ChangeType(value, f.FieldType);
                f.SetValue(target, value);
                return;
            }
            throw new MissingFieldException(target.GetType().Name, fieldName);
        }

        internal static void Register(GameObject g) { g.inScene = true; objects.Add(g); }
        internal static IEnumerable<Object> Find(Type t) => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).Where(t.IsInstanceOfType);

        static MethodInfo Message(Type type, string name, params Type[] args)
        {
            if (messages.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, All, null, args, null);
            return messages[(type, name)] = m;
        }

        static object Send(Component c, string name)
        {
            var m = c is MonoBehaviour ? Message(c.GetType(), name) : null;
            return m == null ? null : Invoke(c, m, null);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.Exception(e.InnerException); return null; }
        }

        static void Call(string name)
        {
            foreach (var g in objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (var c in g.comps.ToArray())
                        if (c is MonoBehaviour b && b.on && b.started) Send(b, name);
        }

        // After the cameras render (nothing is drawn): OnRenderImage on each enabled behaviour of each enabled camera's object.
        static void Render()
        {
            foreach (var cam in Find(typeof(Camera)).Cast<Camera>().Where(c => c.on).ToArray())
                foreach (var c in cam.go.comps.ToArray())
                    if (c is MonoBehaviour b && b.on && b.started && Message(b.GetType(), "OnRenderImage", typeof(RenderTexture), typeof(RenderTexture)) is MethodInfo m)
                        Invoke(b, m, new object[] { new RenderTexture(Screen.width, Screen.height, 0), new RenderTexture(Screen.width, Screen.height, 0) });
        }

        static void Starts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (var g in objects.ToArray())
                    if (g.activeInHierarchy)
                        foreach (var c in g.comps.ToArray())
                            if (c is MonoBehaviour b && b.on && !b.started)
                            {
                                any = b.started = true;
                                if (Send(b, "Start") is IEnumerator e) b.StartCoroutine(e);
                            }
            }
        }

        // Awake the first time the object is active in hierarchy, then OnEnable/OnDisable as active and enabled change.
        internal static void UpdateState(Component c)
        {
            var g = c.go;
            if (g == null || c.dead || !g.inScene) return;
            if (g.activeInHierarchy && !c.awake) { c.awake = true; Send(c, "Awake"); }
            if (c is Behaviour b)
            {
                bool want = g.activeInHierarchy && b.enabled && !c.dead;
                if (want && !b.on) { b.on = true; Send(c, "OnEnable"); }
                else if (!want && b.on) { b.on = false; Send(c, "OnDisable"); }
            }
        }

        internal static void Refresh(GameObject root)
        {
            foreach (var g in root.Tree().ToArray())
            {
                if (!g.activeInHierarchy) StopCoroutines(k => k.owner.go == g);
                foreach (var c in g.comps.ToArray()) UpdateState(c);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            if (routine == null) return null;
            if (b.go == null || !b.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.Exception(e); more = false; }
            if (c.done) return;
            if (!more) { c.done = true; routines.Remove(c); return; }
            var y = c.routine.Current;
            if (y is IEnumerator nested) y = StartCoroutine(c.owner, nested);
            c.wait = y;
            c.frame = frame;
            c.until = y is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var c in routines.ToArray())
            {
                if (c.done || (c.wait is WaitForEndOfFrame) != endOfFrame) continue;
                // A WaitForFixedUpdate or any other unlisted yield value is treated like null and
                // resumes after Update on a later frame, whereas Unity resumes WaitForFixedUpdate
                // after the next physics step.
                bool ready = c.wait switch
                {
                    WaitForEndOfFrame _ => true,
                    Coroutine k => k.done,
                    _ => c.frame < frame && Time.time >= c.until,
                };
                if (ready) Step(c);
            }
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (var c in routines.Where(which).ToArray()) { c.done = true; routines.Remove(c); }
        }

        internal static void Destroy(Object o)
        {
            if (!Object.IsNull(o) && !pending.Contains(o)) pending.Add(o);
        }

        static void Flush()
        {
            while (pending.Count > 0) { var o = pending[0]; pending.RemoveAt(0); Kill(o); }
        }

        static void Kill(Object o)
        {
            if (Object.IsNull(o)) return;
            if (o is GameObject g)
            {
                var all = g.Tree().ToArray();
                foreach (var c in all.SelectMany(x => x.comps).ToArray())
                    if (c is Behaviour b && b.on) { b.on = false; Send(c, "OnDisable"); }
                foreach (var x in all)
                {
                    StopCoroutines(k => k.owner.go == x);
                    foreach (var c in x.comps.ToArray()) if (c.awake) Send(c, "OnDestroy");
                }
                foreach (var x in all) { x.dead = true; x.comps.ForEach(c => c.dead = true); objects.Remove(x); }
                g.tr.parent?.kids.Remove(g.tr);
            }
            else if (o is Component c)
            {
                // Destroying a Transform is silently ignored here; Unity also refuses it but logs
                // an error.
                if (c is Transform) return;
                if (c is Behaviour b && b.on) { b.on = false; Send(c, "OnDisable"); }
                StopCoroutines(k => k.owner == c);
                if (c.awake) Send(c, "OnDestroy");
                c.dead = true;
                c.go?.comps.Remove(c);
            }
            else o.dead = true;
        }

        // Instantiate: copies the hierarchy and components, points fields into the copy, then wakes it like a new object.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var src = original is Component oc ? oc.go : original as GameObject;
            if (src == null) { var o = original.Copy(); o.name = original.name + "(Clone)"; return o; }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = Copy(src, null, map);
            root.name = src.name + "(Clone)";
            if (position != null) { root.tr.localPosition = position.Value; root.tr.localRotation = rotation.Value; }
            foreach (var c in map.Values.OfType<Component>().ToArray())
                foreach (var f in CloneFields(c.GetType())) f.SetValue(c, Map(f.GetValue(c), map));
            foreach (var g in root.Tree()) Register(g);
            Refresh(root);
            return map[original];
        }

        static GameObject Copy(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            var d = new GameObject(s.name, false, true) { tag = s.tag, layer = s.layer, self = s.self };
            map[s] = d;
            foreach (var c in s.comps)
            {
                var k = c.CloneFor(d);
                d.comps.Add(k);
                map[c] = k;
                if (ReferenceEquals(c, s.tr)) d.tr = (Transform)k;
            }
            d.tr.par = parent;
            parent?.kids.Add(d.tr);
            foreach (var k in s.tr.kids) Copy(k.go, d.tr, map);
            return d;
        }

        static FieldInfo[] CloneFields(Type type)
        {
            if (cloneFields.TryGetValue(type, out var fs)) return fs;
            var l = new List<FieldInfo>();
            for (var t = type; t != typeof(Component); t = t.BaseType)
                if (t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform))
                    l.AddRange(t.GetFields(All).Where(f => typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType.IsArray
                        || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)));
            return cloneFields[type] = l.ToArray();
        }

        static object Map(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var n) ? n : o;
                case Array a:
                    var r = (Array)a.Clone();
                    for (int i = 0; i < r.Length; i++) r.SetValue(Map(r.GetValue(i), map), i);
                    return r;
                case IList l:
                    var c = (IList)Activator.CreateInstance(l.GetType());
                    foreach (var x in l) c.Add(Map(x, map));
                    return c;
            }
            return v;
        }
    }
}
