// A plain stand-in for the engine's core, written from the game's callers: objects, components, messages,
// coroutines, time, scenes and the frame loop the host steps. It is not the engine; it does just enough of its work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Game objects and components are registered in static lists that Engine walks. Messages such
    /// as Awake, Start and Update are looked up by reflection, cached per type and name, and
    /// invoked on the components that qualify. A destroyed object compares equal to null, so
    /// destroyed and missing references behave alike for game code. Each Step does its work in this
    /// order: pending Start calls; zero or more 0.02 s fixed steps with physics and fixed-step
    /// coroutines; Update; frame coroutines; LateUpdate; OnGUI. Only after all of these does it
    /// carry out the frame's queued destroys and scene loads. While a scene's build action or an
    /// Instantiate runs, Awake and OnEnable are held back and sent once the whole hierarchy exists,
    /// and Engine.Reset clears all of this static state between sessions.
    /// </summary>
    public class Object
    {
        static int s_NextId;
        internal int m_Id = ++s_NextId;
        internal bool m_Destroyed;
        string m_Name;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }
        public int GetInstanceID() { return m_Id; }
        public override string ToString() { return name; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.m_Destroyed, bn = (object)b == null || b.m_Destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o == null ? m_Destroyed : o is Object ob && this == ob; }
        public override int GetHashCode() { return m_Id; }

        public static void Destroy(Object o) { if (o != null) Engine.ScheduleDestroy(o); }
        public static void DestroyObject(Object o) { Destroy(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_Scene = Engine.s_DontDestroy;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, position, rotation); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (Component c in Engine.AllComponents<Component>())
                if (type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy) return c;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (Component c in Engine.AllComponents<Component>())
                if (c is T t && c.gameObject.activeInHierarchy) list.Add(t);
            return list.ToArray();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_Asset;
        internal SceneData m_Scene;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            m_Scene = Engine.s_Building ?? Engine.s_Active;
            Engine.s_Objects.Add(this);
            AddComponent(typeof(Transform));
        }

        public Transform transform { get { return m_Transform; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || !m_ActiveSelf) return false;
                Transform p = m_Transform.m_Parent;
                return p == null ? !m_Asset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            if (c is Transform t)
            {
                Transform old = m_Transform;
                if (old != null)
                {
                    t.m_LocalPosition = old.m_LocalPosition; t.m_LocalRotation = old.m_LocalRotation; t.m_LocalScale = old.m_LocalScale;
                    t.m_Parent = old.m_Parent; t.m_Children.AddRange(old.m_Children);
                    foreach (Transform ch in t.m_Children) ch.m_Parent = t;
                    if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = t;
                    m_Components[m_Components.IndexOf(old)] = t;
                    old.m_Destroyed = true;
                }
                else m_Components.Add(t);
                m_Transform = t;
            }
            else m_Components.Add(c);
            Engine.s_Components.Add(c);
            c.OnComponentAdded();
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return m_Transform.GetComponent<T>(); }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.m_Transform; } }
        public override string name { get { return m_GameObject.name; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        /// <summary>
        /// Any string is compared here, so a tag that is not defined just gives false; Unity
        /// reports an error when asked to compare with a tag that is not defined.
        /// </summary>
        public bool CompareTag(string t) { return m_GameObject.tag == t; }

        internal virtual void OnComponentAdded() { }
        internal virtual void OnComponentDestroyed() { }

        public T GetComponent<T>()
        {
            foreach (Component c in m_GameObject.m_Components) if (c is T t && !c.m_Destroyed) return t;
            return default(T);
        }
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(transform, list, includeInactive);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.m_Components) if (c is T x && !c.m_Destroyed) list.Add(x);
            foreach (Transform ch in t.m_Children) Collect(ch, list, includeInactive);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal bool m_Started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_Awoken && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { m_Routine = routine, m_Owner = this };
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                co.m_Done = true;
                return co;
            }
            Engine.s_Coroutines.Add(co);
            Engine.Advance(co);
            return co;
        }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in Engine.s_Coroutines) if (co.m_Owner == this && co.m_Routine == routine) co.m_Done = true;
        }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
    }

    public class Transform : Component
    {
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
        public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent == null ? local : m_Parent.TransformPoint(local);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = (m_Parent == null ? p : m_Parent.InverseTransformPoint(p)) - m_LocalPosition;
            local = Quaternion.Inverse(m_LocalRotation) * local;
            return new Vector3(Div(local.x, m_LocalScale.x), Div(local.y, m_LocalScale.y), Div(local.z, m_LocalScale.z));
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Translate(Vector3 t) { position += TransformDirection(t); }
        public void Rotate(Vector3 axis, float angle) { m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis); }
        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
    }

    public sealed class WaitForFixedUpdate { }
    public sealed class WaitForSeconds
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }
    public sealed class Coroutine
    {
        internal IEnumerator m_Routine;
        internal MonoBehaviour m_Owner;
        internal bool m_Done;
        internal object m_Wait;
        internal float m_Until;
        internal int m_Frame, m_FixedStep;
    }
    public class AsyncOperation
    {
        internal bool m_Done;
        internal float m_Progress;
        public bool isDone { get { return m_Done; } }
        public float progress { get { return m_Progress; } }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Time
    {
        internal static float s_Time, s_FixedTime, s_Delta, s_Unscaled, s_UnscaledDelta, s_Real;
        internal static bool s_InFixed;
        public static float time { get { return s_InFixed ? s_FixedTime : s_Time; } }
        public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : s_Delta; } }
        /// <summary>
        /// This is read-only at 0.02 s here, whereas Unity lets scripts set the fixed step. With
        /// Step's 1/60 s frames at time scale 1, each frame runs zero or one fixed step: 0.0167 s
        /// runs none, and 0.0333 s reaches 0.02 and runs one.
        /// </summary>
        public static float fixedDeltaTime { get; } = 0.02f;
        public static float unscaledTime { get { return s_Unscaled; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDelta; } }
        public static float realtimeSinceStartup { get { return s_Real; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Engine.Log("Error: " + message); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    /// Host-facing side of the stand-in: scenes, the frame loop, prefabs and the log.
    public static class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Component> s_Components = new List<Component>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Object> s_Destroys = new List<Object>();
        internal static readonly List<SceneData> s_Loaded = new List<SceneData>();
        internal static readonly List<LoadOp> s_Ops = new List<LoadOp>();
        static readonly List<KeyValuePair<string, Action>> s_Registry = new List<KeyValuePair<string, Action>>();
        static readonly List<Component> s_Waking = new List<Component>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        internal static SceneData s_Active, s_Building;
        internal static SceneData s_DontDestroy = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1, loaded = true };
        static int s_FixedSteps, s_Handles;

        public static readonly List<string> Logs = new List<string>();
        internal static void Log(string line) { Logs.Add(line); Console.WriteLine(line); }

        public static void RegisterScene(string name, Action build) { s_Registry.Add(new KeyValuePair<string, Action>(name, build)); }
        public static int SceneIndex(string name) { return s_Registry.FindIndex(p => p.Key == name); }

        /// A prefab asset: copied by Instantiate, never in a scene and never woken itself.
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.m_Asset = true;
            go.m_Scene = null;
            return go;
        }

        /// A fresh world: every object and scene gone without messages, time at zero, engine services reset.
        public static void Reset()
        {
            foreach (GameObject go in s_Objects) go.m_Destroyed = true;
            foreach (Component c in s_Components) c.m_Destroyed = true;
            s_Objects.Clear(); s_Components.Clear(); s_Coroutines.Clear(); s_Destroys.Clear(); s_Loaded.Clear(); s_Ops.Clear(); s_Registry.Clear(); s_Waking.Clear();
            s_Active = s_Building = null;
            s_DontDestroy = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1, loaded = true };
            Time.s_Time = Time.s_FixedTime = Time.s_Delta = Time.s_Unscaled = Time.s_UnscaledDelta = Time.s_Real = 0f;
            Time.timeScale = 1f; Time.frameCount = 0; s_FixedSteps = 0;
            Logs.Clear();
            Application.QuitRequested = false;
            AudioListener.volume = 1f;
            UnityEngine.Audio.AudioMixerSnapshot.current = null;
            UnityEngine.EventSystems.EventSystem.current = null;
            UnityEngine.EventSystems.EventSystem.pointerOverUI = false;
            Input.Reset();
            PlayerPrefs.ResetCache();
            Physics2DWorld.Reset();
            SceneManager.ClearEvents();
        }

        /// Loads a registered scene at once (the player's start).
        public static void Start(int index) { Load(new LoadOp { index = index, mode = LoadSceneMode.Single }); }

        /// One frame: real time advances 1/60 s, scaled time by that times timeScale.
        public static void Step()
        {
            Input.BeginFrame();
            Time.frameCount++;
            const float real = 1f / 60f;
            Time.s_UnscaledDelta = real; Time.s_Unscaled += real; Time.s_Real += real;
            Time.s_Delta = real * Time.timeScale;
            Time.s_Time += Time.s_Delta;
            RunStarts();
            while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-5f)
            {
                Time.s_FixedTime += Time.fixedDeltaTime;
                Time.s_InFixed = true;
                s_FixedSteps++;
                Broadcast("FixedUpdate");
                Physics2DWorld.Step(Time.fixedDeltaTime);
                ResumeCoroutines(true);
                Time.s_InFixed = false;
            }
            RunStarts();
            Broadcast("Update");
            ResumeCoroutines(false);
            Broadcast("LateUpdate");
            // OnGUI is sent once a frame here, along with the other messages; Unity sends it once
            // for each GUI event, so at least a layout pass and a repaint pass each frame.
            Broadcast("OnGUI");
            for (int i = 0; i < s_Destroys.Count; i++) DestroyNow(s_Destroys[i]);
            s_Destroys.Clear();
            s_Coroutines.RemoveAll(c => c.m_Done);
            ProcessOps();
            Input.EndFrame();
        }

        internal static IEnumerable<T> AllComponents<T>()
        {
            foreach (Component c in s_Components.ToArray()) if (c is T t && !c.m_Destroyed && !c.m_GameObject.m_Transform.root.gameObject.m_Asset) yield return t;
        }

        internal static void SendMessage(GameObject go, string method, object arg)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray()) if (c is MonoBehaviour && !c.m_Destroyed) Call(c, method, arg);
        }

        static MethodInfo Find(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(Component); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
            return s_Methods[(type, name)] = m;
        }

        internal static void Call(Component c, string name, object arg = null)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return;
            try
            {
                object r = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException); }
        }

        static void LogException(Exception ex)
        {
            string trace = ex.StackTrace ?? "";
            Log("Exception: " + ex.GetType().Name + ": " + ex.Message + (trace.Length > 0 ? "\n" + trace : ""));
        }

        static void Broadcast(string message)
        {
            foreach (Component c in s_Components.ToArray())
                if (c is Behaviour b && b.m_Started && b.m_Enabled && !c.m_Destroyed && c.m_GameObject.activeInHierarchy) Call(c, message);
        }

        static void RunStarts()
        {
            foreach (Component c in s_Components.ToArray())
                if (c is Behaviour b && !b.m_Started && b.m_Awoken && b.m_Enabled && !c.m_Destroyed && c.m_GameObject.activeInHierarchy)
                {
                    b.m_Started = true;
                    Call(c, "Start");
                }
        }

        internal static void Wake(Component c)
        {
            if (s_Building != null || s_Cloning) { s_Waking.Add(c); return; }
            if (c.m_Awoken || c.m_Destroyed || !c.m_GameObject.activeInHierarchy) return;
            c.m_Awoken = true;
            Call(c, "Awake");
            if (c is Behaviour b && b.m_Enabled && !c.m_Destroyed && c.m_GameObject.activeInHierarchy) Call(c, "OnEnable");
        }

        static void WakePending()
        {
            Component[] list = s_Waking.ToArray();
            s_Waking.Clear();
            foreach (Component c in list) Wake(c);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.m_Transform.GetComponentsInChildren<Component>(true))
            {
                if (c.m_Destroyed) continue;
                GameObject owner = c.m_GameObject;
                if (nowActive)
                {
                    if (!owner.activeInHierarchy) continue;
                    if (!c.m_Awoken) Wake(c);
                    else if (c is Behaviour b && b.m_Enabled) Call(c, "OnEnable");
                }
                else
                {
                    if (!WasActiveBelow(owner, go)) continue;
                    if (c is MonoBehaviour mb) StopCoroutines(mb);
                    if (c.m_Awoken && c is Behaviour b && b.m_Enabled) Call(c, "OnDisable");
                }
            }
        }

        static bool WasActiveBelow(GameObject owner, GameObject top)
        {
            for (Transform t = owner.m_Transform; t.gameObject != top; t = t.m_Parent) if (!t.gameObject.m_ActiveSelf) return false;
            return true;
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in s_Coroutines) if (co.m_Owner == mb) co.m_Done = true;
        }

        internal static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.m_Routine.MoveNext(); }
            catch (Exception ex) { LogException(ex); more = false; }
            if (!more || co.m_Done) { co.m_Done = true; return; }
            object y = co.m_Routine.Current;
            co.m_Frame = Time.frameCount;
            co.m_FixedStep = s_FixedSteps;
            if (y is WaitForSeconds w) co.m_Until = Time.time + w.m_Seconds;
            co.m_Wait = y;
        }

        static void ResumeCoroutines(bool fixedStep)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (co.m_Owner == null || !co.m_Owner.gameObject.activeInHierarchy) { co.m_Done = true; continue; }
                object w = co.m_Wait;
                bool ready;
                if (fixedStep) ready = w is WaitForFixedUpdate && co.m_FixedStep < s_FixedSteps;
                else if (w == null) ready = co.m_Frame < Time.frameCount;
                else if (w is WaitForSeconds) ready = Time.time >= co.m_Until;
                else if (w is CustomYieldInstruction cy) ready = co.m_Frame < Time.frameCount && !cy.keepWaiting;
                else if (w is AsyncOperation op) ready = op.isDone;
                else ready = !(w is WaitForFixedUpdate) && co.m_Frame < Time.frameCount;
                if (ready) Advance(co);
            }
        }

        internal static void ScheduleDestroy(Object o)
        {
            if (o is GameObject || o is Component) s_Destroys.Add(o);
            else o.m_Destroyed = true;
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject go)
            {
                foreach (Transform ch in go.m_Transform.m_Children.ToArray()) DestroyNow(ch.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c, active);
                if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
                go.m_Destroyed = true;
                s_Objects.Remove(go);
            }
            else if (o is Component c && !(c is Transform)) { DestroyComponent(c, c.m_GameObject.activeInHierarchy); c.m_GameObject.m_Components.Remove(c); }
            else o.m_Destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb) StopCoroutines(mb);
            if (active && c.m_Awoken && c is Behaviour b && b.m_Enabled) Call(c, "OnDisable");
            if (c.m_Awoken) Call(c, "OnDestroy");
            c.OnComponentDestroyed();
            c.m_Destroyed = true;
            s_Components.Remove(c);
        }

        // Instantiate: a copy of the object, its children and its components' field values, woken once copied.
        static bool s_Cloning;
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool outer = !s_Cloning;
            s_Cloning = true;
            GameObject copy = CloneObject(src, null, map);
            foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
                if (p.Key is Component c && !(c is Transform)) CopyFields(c, p.Value, c.GetType(), map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (outer) { s_Cloning = false; if (s_Building == null) WakePending(); }
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CloneObject(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(parent == null ? src.name + "(Clone)" : src.name) { tag = src.tag, layer = src.layer };
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            Transform t = go.transform;
            foreach (Component c in src.m_Components)
            {
                if (c.m_Destroyed) continue;
                Component n = c is Transform ? (c.GetType() == typeof(Transform) ? t : go.AddComponent(c.GetType())) : go.AddComponent(c.GetType());
                if (n is Behaviour nb) nb.m_Enabled = ((Behaviour)c).m_Enabled;
                map[c] = n;
            }
            t = go.transform;
            Transform st = src.transform;
            t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
            if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
            foreach (Transform ch in st.m_Children) CloneObject(ch.gameObject, t, map);
            return go;
        }

        /// <summary>
        /// Every instance field is copied, including private and unmarked ones, so a List or any
        /// other reference field ends up shared between the original and the copy. Unity's
        /// Instantiate copies only serialized fields and gives the copy its own lists. References
        /// that point into the copied hierarchy are redirected to their copies, and arrays get a
        /// fresh shallow copy.
        /// </summary>
        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (Type ty = type; ty != null && ty != typeof(Behaviour) && ty != typeof(Component); ty = ty.BaseType)
                foreach (FieldInfo f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && ty.Assembly == typeof(Engine).Assembly) continue;
                    object v = f.GetValue(from);
                    if (v != null && map.TryGetValue(v, out object mapped)) v = mapped;
                    else if (v is Array a)
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++) { object e = na.GetValue(i); if (e != null && map.TryGetValue(e, out object me)) na.SetValue(me, i); }
                        v = na;
                    }
                    f.SetValue(to, v);
                }
        }

        // Scenes
        internal class LoadOp { public string name; public int index = -1; public LoadSceneMode mode; public AsyncOperation op; public SceneData unload; }

        internal static void Queue(LoadOp op) { s_Ops.Add(op); }

        static void ProcessOps()
        {
            foreach (LoadOp op in s_Ops.ToArray())
            {
                if (op.op != null && op.unload == null)
                {
                    op.op.m_Progress = Math.Min(0.9f, op.op.m_Progress + 0.3f);
                    if (op.op.m_Progress < 0.9f || !op.op.allowSceneActivation) continue;
                }
                s_Ops.Remove(op);
                if (op.unload != null) Unload(op.unload);
                else Load(op);
                if (op.op != null) { op.op.m_Progress = 1f; op.op.m_Done = true; }
            }
        }

        static void Load(LoadOp op)
        {
            int index = op.name != null ? SceneIndex(op.name) : op.index;
            if (index < 0 || index >= s_Registry.Count) { Debug.LogError("Scene '" + (op.name ?? op.index.ToString()) + "' couldn't be loaded: not in the build settings"); return; }
            Scene old = new Scene(s_Active);
            if (op.mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in s_Objects.ToArray())
                    if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_Asset && go.m_Scene != s_DontDestroy) DestroyNow(go);
                foreach (SceneData d in s_Loaded) d.loaded = false;
                s_Loaded.Clear();
            }
            var sd = new SceneData { name = s_Registry[index].Key, buildIndex = index, handle = ++s_Handles, loaded = true };
            s_Loaded.Add(sd);
            if (op.mode == LoadSceneMode.Single || s_Active == null) s_Active = sd;
            s_Building = sd;
            try { s_Registry[index].Value(); }
            finally { s_Building = null; }
            WakePending();
            SceneManager.RaiseLoaded(new Scene(sd), op.mode);
            if (op.mode == LoadSceneMode.Single)
            {
                SceneManager.RaiseActiveChanged(old, new Scene(sd));
                foreach (Component c in s_Components.ToArray())
                    if (c is MonoBehaviour && c.m_Awoken && !c.m_Destroyed && c.m_GameObject.activeInHierarchy) Call(c, "OnLevelWasLoaded", index);
            }
        }

        static void Unload(SceneData sd)
        {
            if (!s_Loaded.Contains(sd)) return;
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null && go.m_Scene == sd) DestroyNow(go);
            s_Loaded.Remove(sd);
            sd.loaded = false;
            if (s_Active == sd)
            {
                s_Active = s_Loaded.Count > 0 ? s_Loaded[0] : null;
                SceneManager.RaiseActiveChanged(new Scene(sd), new Scene(s_Active));
            }
        }

        internal static SceneData ByName(string name) { return s_Loaded.Find(s => s.name == name); }
        internal static SceneData ByIndex(int index) { return s_Loaded.Find(s => s.buildIndex == index); }
    }

    internal class SceneData
    {
        public string name;
        public int buildIndex;
        public int handle;
        public bool loaded;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly SceneData m_Data;
        internal Scene(SceneData data) { m_Data = data; }
        public string name { get { return m_Data?.name; } }
        public int buildIndex { get { return m_Data == null ? -1 : m_Data.buildIndex; } }
        public bool isLoaded { get { return m_Data != null && m_Data.loaded; } }
        public bool IsValid() { return m_Data != null; }
        public static bool operator ==(Scene a, Scene b) { return a.m_Data == b.m_Data; }
        public static bool operator !=(Scene a, Scene b) { return a.m_Data != b.m_Data; }
        public override bool Equals(object o) { return o is Scene s && s == this; }
        public override int GetHashCode() { return m_Data == null ? 0 : m_Data.handle; }
    }

    public class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene, Scene> activeSceneChanged;
        internal static void ClearEvents() { sceneLoaded = null; activeSceneChanged = null; }
        internal static void RaiseLoaded(Scene s, LoadSceneMode m) { sceneLoaded?.Invoke(s, m); }
        internal static void RaiseActiveChanged(Scene a, Scene b) { activeSceneChanged?.Invoke(a, b); }

        public static Scene GetActiveScene() { return new Scene(Engine.s_Active); }
        public static Scene GetSceneByName(string name) { return new Scene(Engine.ByName(name)); }
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            Scene old = GetActiveScene();
            Engine.s_Active = scene.m_Data;
            if (old != scene) RaiseActiveChanged(old, scene);
            return true;
        }

        public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single) { Engine.Queue(new Engine.LoadOp { name = name, mode = mode }); }
        public static void LoadScene(int index) { Engine.Queue(new Engine.LoadOp { index = index, mode = LoadSceneMode.Single }); }
        public static AsyncOperation LoadSceneAsync(string name) { return Async(new Engine.LoadOp { name = name, mode = LoadSceneMode.Single }); }
        public static AsyncOperation UnloadSceneAsync(string name) { SceneData sd = Engine.ByName(name); return sd == null ? null : Async(new Engine.LoadOp { unload = sd }); }
        public static AsyncOperation UnloadSceneAsync(int index) { SceneData sd = Engine.ByIndex(index); return sd == null ? null : Async(new Engine.LoadOp { unload = sd }); }
        public static bool UnloadScene(int index) { return UnloadSceneAsync(index) != null; }

        static AsyncOperation Async(Engine.LoadOp op)
        {
            op.op = new AsyncOperation();
            Engine.Queue(op);
            return op.op;
        }
    }
}
