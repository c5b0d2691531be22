// Stand-in for the Unity engine: Host is the stand-in's own class (the engine has none). It plays
// the host's part: the frame loop, the life-cycle messages, Invoke and coroutines, input, contacts
// and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal class InvokeEntry { public MonoBehaviour owner; public string name; public double due; public float repeat; }
        internal class Contact { public Collider2D a, b; public bool touching, parted; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Contact> contacts = new List<Contact>();
        internal static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly HashSet<string> held = new HashSet<string>();
        internal static readonly HashSet<string> down = new HashSet<string>();
        internal static readonly HashSet<string> up = new HashSet<string>();
        static readonly HashSet<string> pendingDown = new HashSet<string>();
        static readonly HashSet<string> pendingUp = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static double time, unscaledTime, fixedAccum;
        internal static float deltaTime;
        internal static int frameCount;
        internal static int activeScene;
        static (int index, AsyncOperation op)? pendingScene;

        /// <summary>The code that builds each scene, by build index.</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();

        /// <summary>Exceptions thrown by scripts during messages; the engine logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) g.destroyed = true;
            foreach (Component c in components.ToArray()) c.destroyed = true;
            objects.Clear(); components.Clear(); invokes.Clear(); coroutines.Clear(); contacts.Clear(); ignored.Clear();
            awoken.Clear(); started.Clear(); destroys.Clear(); Errors.Clear();
            held.Clear(); down.Clear(); up.Clear(); pendingDown.Clear(); pendingUp.Clear(); axes.Clear();
            time = unscaledTime = fixedAccum = 0; frameCount = 0; deltaTime = 0f;
            Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f;
            Scenes.Clear(); activeScene = 0; pendingScene = null;
            PlayerPrefs.DeleteAll();
            Screen.Reset(); Application.Reset(); Input.joysticks = new string[0]; Input.mousePosition = Vector3.zero;
            Steamworks.SteamAPI.ResetStandIn(); AudioListener.ResetStandIn(); EventSystems.EventSystem.Reset(); Physics2D.ResetStandIn();
        }

        // ---- frames ----

        public static void Frame(int n = 1)
        {
            for (int i = 0; i < n; i++) OneFrame();
        }

        public static void Run(float seconds)
        {
            if (Time.timeScale <= 0f) { Frame(Mathf.CeilToInt(seconds / Time.fixedDeltaTime - 1e-4f)); return; }
            double end = time + seconds;
            while (time < end - 1e-5) OneFrame();
        }

        /// <summary>
        /// Each frame here adds exactly Time.fixedDeltaTime times timeScale to Time.time, so at
        /// timeScale 1 every frame runs one fixed step and at 0.5 one every second frame; in Unity
        /// the frame length follows the frame rate, and one frame may run no fixed step or several.
        /// </summary>
        static void OneFrame()
        {
            frameCount++;
            down.Clear(); up.Clear();
            foreach (string b in pendingDown) { down.Add(b); held.Add(b); }
            foreach (string b in pendingUp) { up.Add(b); held.Remove(b); }
            pendingDown.Clear(); pendingUp.Clear();
            float fdt = Time.fixedDeltaTime;
            time += fdt * Time.timeScale;
            unscaledTime += fdt;
            RunStarts();
            fixedAccum += fdt * Time.timeScale;
            while (fixedAccum >= fdt * 0.999f)
            {
                fixedAccum -= fdt;
                FixedStep(fdt);
            }
            deltaTime = fdt * Time.timeScale;
            RunStarts();
            ForEachLive("Update");
            ResumeCoroutines(w => w == null || w is WaitForSeconds || w is CustomYieldInstruction || w is Coroutine || w is AsyncOperation || w is IEnumerator);
            RunInvokes();
            ForEachLive("LateUpdate");
            ForEachLive("OnGUI");
            ResumeCoroutines(w => w is WaitForEndOfFrame);
            RunDestroys();
            if (pendingScene != null) LoadNow();
        }

        static void FixedStep(float fdt)
        {
            deltaTime = fdt;
            ForEachLive("FixedUpdate");
            Rigidbody2D.StepAll(fdt);
            StepContacts();
            ResumeCoroutines(w => w is WaitForFixedUpdate);
        }

        static void RunStarts()
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m && !started.Contains(c) && awoken.Contains(c) && m.isActiveAndEnabled && !m.destroyed)
                {
                    started.Add(c);
                    Send(c, "Start");
                }
        }

        static void ForEachLive(string message)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m && started.Contains(c) && m.isActiveAndEnabled && !m.destroyed)
                    Send(c, message);
        }

        // ---- messages ----

        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            messages[(type, name)] = m;
            return m;
        }

        /// <summary>Sends an engine message to one component, as the engine does: by name, at any access level.</summary>
        public static void Send(Component c, string message, object arg = null)
        {
            if (!(c is MonoBehaviour mb)) return;
            MethodInfo m = FindMessage(c.GetType(), message);
            if (m == null) return;
            try
            {
                object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e) StartCoroutine(mb, e, null);
            }
            catch (TargetInvocationException ex) { Log(ex.InnerException); }
        }

        internal static void Log(Exception ex)
        {
            Errors.Add(ex);
            Console.WriteLine("Exception: " + ex);
        }

        internal static void SendToObject(GameObject g, string message, object arg)
        {
            foreach (Component c in g.components.ToArray()) if (!c.destroyed) Send(c, message, arg);
        }

        // ---- life cycle ----

        internal static void FillSerialized(Component c)
        {
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                }
        }

        internal static void Wake(Component c)
        {
            if (!awoken.Contains(c))
            {
                awoken.Add(c);
                Send(c, "Awake");
            }
            if (!c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled)) Send(c, "OnEnable");
        }

        internal static void Activate(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray()) if (!c.destroyed && g.activeInHierarchy) Wake(c);
            foreach (Transform child in g.transform.children.ToArray()) if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour m) coroutines.RemoveAll(co => co.owner == m);
                if (c is Behaviour b && b.enabled && awoken.Contains(c)) Send(c, "OnDisable");
            }
            foreach (Transform child in g.transform.children.ToArray()) if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static bool IsActive(Object o)
        {
            if (o is GameObject g) return g.activeInHierarchy;
            return o is Component c && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add((obj, time + t));
        }

        static void RunDestroys()
        {
            foreach (var d in destroys.ToArray())
                if (d.due <= time + 1e-6)
                {
                    destroys.Remove(d);
                    if (d.obj) DestroyNow(d.obj);
                }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
                if (g.activeInHierarchy) Deactivate(g);
                foreach (Component c in g.components.ToArray()) Remove(c, false);
                g.transform.parent?.children.Remove(g.transform);
                g.destroyed = true;
                objects.Remove(g);
            }
            else if (obj is Component c) Remove(c, true);
            else obj.destroyed = true;
        }

        static void Remove(Component c, bool disable)
        {
            if (c.destroyed) return;
            if (disable && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy && awoken.Contains(c)) Send(c, "OnDisable");
            if (awoken.Contains(c)) Send(c, "OnDestroy");
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            components.Remove(c);
            if (c is MonoBehaviour m)
            {
                coroutines.RemoveAll(co => co.owner == m);
                invokes.RemoveAll(i => i.owner == m);
            }
        }

        // ---- Invoke and coroutines ----

        internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, name = name, due = time + delay, repeat = repeat });
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.OrderBy(x => x.due).ToArray())
            {
                if (!invokes.Contains(i) || i.due > time + 1e-6) continue;
                if (i.repeat > 0f) i.due += i.repeat; else invokes.Remove(i);
                if (!i.owner) continue;
                MethodInfo m = FindMessage(i.owner.GetType(), i.name);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called."); continue; }
                Send(i.owner, i.name);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, Root = routine, Name = name };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner && which(c)).ToArray())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Log(ex); more = false; co.stack.Clear(); }
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator e && !(y is CustomYieldInstruction)) { co.stack.Push(e); continue; }
                co.wait = y;
                if (y is WaitForSeconds w) co.resumeAt = time + w.seconds;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        static void ResumeCoroutines(Func<object, bool> phase)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !coroutines.Contains(co) || !phase(co.wait)) continue;
                object w = co.wait;
                bool ready = w == null
                    || (w is WaitForSeconds && time >= co.resumeAt - 1e-6)
                    || (w is CustomYieldInstruction cy && !cy.keepWaiting)
                    || (w is Coroutine other && other.done)
                    || (w is AsyncOperation op && op.isDone)
                    || w is WaitForFixedUpdate || w is WaitForEndOfFrame;
                if (ready) Step(co);
            }
        }

        // ---- input ----

        public static void Hold(string button) { pendingDown.Add(button); pendingUp.Remove(button); }
        public static void Let(string button) { pendingUp.Add(button); pendingDown.Remove(button); }
        public static void Hold(KeyCode key) { Hold("key:" + key); }
        public static void Let(KeyCode key) { Let("key:" + key); }
        public static void Axis(string name, float value) { axes[name] = value; }
        public static void Mouse(Vector3 position) { Input.mousePosition = position; }
        /// <summary>The names Input.GetJoystickNames answers (a pad that was unplugged stays as "").</summary>
        public static void Joysticks(params string[] names) { Input.joysticks = names; }

        // ---- contacts ----

        static Contact FindContact(Collider2D a, Collider2D b)
        {
            return contacts.Find(c => (c.a == a && c.b == b) || (c.a == b && c.b == a));
        }

        /// <summary>
        /// A contact exists here only once Touch records it and ends after Part, with Enter, Stay
        /// and Exit sent from the following fixed steps; in Unity the physics step finds contacts
        /// from the colliders themselves.
        /// </summary>
        public static void Touch(Collider2D a, Collider2D b)
        {
            Contact c = FindContact(a, b);
            if (c == null) contacts.Add(new Contact { a = a, b = b });
            else c.parted = false;
        }

        public static void Part(Collider2D a, Collider2D b)
        {
            Contact c = FindContact(a, b);
            if (c != null) c.parted = true;
        }

        internal static bool Ignored(Collider2D a, Collider2D b) { return ignored.Contains((a, b)) || ignored.Contains((b, a)); }

        static bool Live(Collider2D c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

        static void StepContacts()
        {
            foreach (Contact c in contacts.ToArray())
            {
                bool live = Live(c.a) && Live(c.b) && !Ignored(c.a, c.b);
                if (c.parted || !live)
                {
                    if (c.touching) Notify(c, "Exit");
                    c.touching = false;
                    if (c.parted || !c.a || !c.b) contacts.Remove(c);
                    continue;
                }
                Notify(c, c.touching ? "Stay" : "Enter");
                c.touching = true;
            }
        }

        static void Notify(Contact c, string phase)
        {
            bool trigger = c.a.isTrigger || c.b.isTrigger;
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            NotifySide(c.a, c.b, message, trigger);
            NotifySide(c.b, c.a, message, trigger);
        }

        static void NotifySide(Collider2D self, Collider2D other, string message, bool trigger)
        {
            if (!self) return;
            object arg = trigger ? (object)other : new Collision2D(other, self);
            SendToObject(self.gameObject, message, arg);
            Rigidbody2D body = self.attachedRigidbody;
            if (body && body.gameObject != self.gameObject) SendToObject(body.gameObject, message, arg);
        }

        // ---- scenes ----

        internal static AsyncOperation RequestScene(int index)
        {
            var op = new AsyncOperation();
            pendingScene = (index, op);
            return op;
        }

        /// <summary>
        /// A build index with no entry in Scenes still loads here, as an empty scene that keeps
        /// only root objects marked dontDestroy and their children; Unity refuses to load an index
        /// missing from the build settings and keeps the current scene.
        /// </summary>
        static void LoadNow()
        {
            var (index, op) = pendingScene.Value;
            pendingScene = null;
            foreach (GameObject g in objects.ToArray())
                if (g && g.transform.parent == null && !g.dontDestroy) DestroyNow(g);
            contacts.RemoveAll(c => !c.a || !c.b);
            activeScene = index;
            if (Scenes.TryGetValue(index, out Action build)) build();
            op.Finish();
        }
    }
}
