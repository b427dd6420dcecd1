// Stand-in for the Unity engine: the host's loop. It sends the scripts' messages as the engine
// does (Awake, OnEnable/OnDisable, Start, FixedUpdate every 0.02 s of scaled time with a physics
// step after each, Update, Invoke, coroutines, tweens, LateUpdate, OnGUI) and lets the host load
// scenes, run frames, click, drag, press the back key and quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>One frame: 1/60 s.</summary>
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Timer> s_Timers = new List<Timer>();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        static string s_PendingScene;
        static float s_FixedTime;

        /// <summary>What the stand-ins logged, oldest first.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Exceptions thrown by the scripts' messages; each is logged too.</summary>
        public static int Errors;
        public static bool HasQuit;
        /// <summary>Raised by Reset, so the stand-ins can drop what they keep between scenes.</summary>
        internal static event Action OnReset;

        public static void Print(string line) { Log.Add(line); }

        #region Scenes
        public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }
        internal static bool HasScene(string name) { return name != null && s_Scenes.ContainsKey(name); }
        internal static void RequestScene(string name) { s_PendingScene = name; }

        /// <summary>Destroys every object of the current scene and builds the named one.</summary>
        public static void LoadScene(string name)
        {
            Unload();
            s_Scenes[name]();
        }

        /// <summary>Destroys every object, with the behaviours, coroutines and Invokes that they had.</summary>
        static void Unload()
        {
            foreach (var go in s_Objects.ToArray()) if (go.transform.parent == null) Object.Destroy(go);
            s_Coroutines.Clear();
            s_Timers.RemoveAll(t => t.m_Owner != null);
            s_Behaviours.Clear();
        }

        /// <summary>A new world: no objects, empty prefs and log, time and random seed from the start.</summary>
        public static void Reset()
        {
            Unload();
            s_Objects.Clear(); s_Timers.Clear();
            s_PendingScene = null; s_FixedTime = 0;
            PlayerPrefs.DeleteAll(); Log.Clear(); Errors = 0; HasQuit = false;
            Time.timeScale = 1; Time.time = 0; Input.s_Escape = false;
            AudioListener.volume = 1;
            Random.InitState(12345);
            if (OnReset != null) OnReset();
        }

        public static GameObject Find(string name, bool includeInactive = false)
        {
            return s_Objects.FirstOrDefault(g => g.name == name && (includeInactive || g.activeInHierarchy));
        }

        /// <summary>The active objects of that name.</summary>
        public static GameObject[] FindAll(string name)
        {
            return s_Objects.Where(g => g.name == name && g.activeInHierarchy).ToArray();
        }
        #endregion

        #region Loop
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !HasQuit; i++) Frame();
        }

        public static void Frame()
        {
            if (s_PendingScene != null)
            {
                var scene = s_PendingScene;
                s_PendingScene = null;
                LoadScene(scene);
            }
            float dt = FrameTime * Time.timeScale;
            Time.unscaledDeltaTime = FrameTime;
            StartPending();
            s_FixedTime += dt;
            while (s_FixedTime >= Time.fixedDeltaTime - 1e-6f)
            {
                s_FixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;
            Time.time += dt;
            Broadcast("Update");
            foreach (var t in s_Timers.ToArray())
            {
                t.m_Time -= t.m_Owner == null ? FrameTime : dt;
                if (t.m_Time > 0 || !s_Timers.Remove(t)) continue;
                if (t.m_Owner == null) Guard(t.m_Action);
                else if (t.m_Owner) Call(t.m_Owner, t.m_Method);
            }
            foreach (var c in s_Coroutines.ToArray())
                if (!c.m_Done && !c.m_Owner.m_Destroyed) Guard(() => c.m_Done = !c.m_Routine.MoveNext());
            s_Coroutines.RemoveAll(c => c.m_Done || c.m_Owner.m_Destroyed);
            DG.Tweening.DOTween.Tick(dt);
            Broadcast("LateUpdate");
            GUI.s_Labels.Clear();
            Broadcast("OnGUI");
            Input.s_Escape = false;
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
        }

        static void StartPending()
        {
            foreach (var b in s_Behaviours.ToArray())
                if (!b.m_Started && b.isActiveAndEnabled)
                {
                    b.m_Started = true;
                    Call(b, "Start");
                }
        }

        static void Broadcast(string message)
        {
            foreach (var b in s_Behaviours.ToArray())
                if (b.m_Started && b.isActiveAndEnabled) Call(b, message);
        }

        internal static void Schedule(float time, MonoBehaviour owner, string method, Action action)
        {
            s_Timers.Add(new Timer { m_Time = time, m_Owner = owner, m_Method = method, m_Action = action });
        }

        /// <summary>Runs an action after some unscaled seconds (the services' stand-ins use it).</summary>
        internal static void After(float seconds, Action action) { Schedule(seconds, null, null, action); }
        #endregion

        #region Input
        /// <summary>Clicks the active object of that name and runs a frame.</summary>
        public static bool Click(string name)
        {
            var go = Target<IPointerClickHandler>(name);
            if (go != null)
                foreach (var h in go.GetComponents<IPointerClickHandler>()) Guard(() => h.OnPointerClick(new PointerEventData()));
            Frame();
            return go != null;
        }

        /// <summary>Drags the active object of that name by dx pixels over ten frames.</summary>
        public static bool Drag(string name, float dx)
        {
            var go = Target<IDragHandler>(name);
            if (go == null) return false;
            foreach (var h in go.GetComponents<IBeginDragHandler>()) Guard(() => h.OnBeginDrag(new PointerEventData()));
            for (int i = 0; i < 10; i++)
            {
                foreach (var h in go.GetComponents<IDragHandler>()) Guard(() => h.OnDrag(new PointerEventData { delta = new Vector2(dx / 10, 0) }));
                Frame();
            }
            foreach (var h in go.GetComponents<IEndDragHandler>()) Guard(() => h.OnEndDrag(new PointerEventData()));
            Frame();
            return true;
        }

        /// <summary>The active object of that name that handles T.</summary>
        static GameObject Target<T>(string name)
        {
            return s_Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && g.GetComponent<T>() != null);
        }

        /// <summary>Presses the back key (Escape) for one frame.</summary>
        public static void Back()
        {
            Input.s_Escape = true;
            Frame();
        }

        public static void Quit()
        {
            foreach (var b in s_Behaviours.ToArray()) if (b.isActiveAndEnabled) Call(b, "OnApplicationQuit");
            HasQuit = true;
        }
        #endregion

        #region Messages
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c is Behaviour && !c.m_Destroyed) Wake((Behaviour)c);
            }
            foreach (var child in go.transform.Children())
                if (child.gameObject.m_ActiveSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is Behaviour) Sleep((Behaviour)c);
            foreach (var child in go.transform.Children())
                if (child.gameObject.m_ActiveSelf) Deactivate(child.gameObject);
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.m_EnableCalled && b.gameObject.activeInHierarchy)
            {
                b.m_EnableCalled = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Sleep(Behaviour b)
        {
            if (!b.m_EnableCalled) return;
            b.m_EnableCalled = false;
            Call(b, "OnDisable");
            // In this stub a plain enabled = false also stops the behaviour's coroutines, since it
            // reaches Sleep too; Unity stops them only when the GameObject is deactivated or the
            // behaviour destroyed, not when the behaviour is disabled.
            foreach (var c in s_Coroutines) if (c.m_Owner == b) c.m_Done = true;
        }

        /// <summary>Sends a message to every behaviour on the object.</summary>
        internal static void SendMessage(GameObject go, string message, params object[] args)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is Behaviour && ((Behaviour)c).isActiveAndEnabled) Call((Behaviour)c, message, args);
        }

        /// <summary>Calls a message by name, private ones and base classes' included.</summary>
        internal static void Call(Behaviour b, string message, params object[] args)
        {
            var type = b.GetType();
            var key = type.FullName + ":" + message;
            MethodInfo m;
            if (!s_Methods.TryGetValue(key, out m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= args.Length);
                s_Methods[key] = m;
            }
            if (m == null) return;
            var pass = m.GetParameters().Length == 0 ? null : args;
            Guard(() => m.Invoke(b, pass));
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Errors++;
                Print("Exception: " + e.GetType().Name + ": " + e.Message);
                Console.Error.WriteLine(e);
            }
        }
        #endregion
    }

    internal class Timer
    {
        internal float m_Time;
        internal MonoBehaviour m_Owner;
        internal string m_Method;
        internal Action m_Action;
    }
}
