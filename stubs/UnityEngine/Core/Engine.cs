// Not a Unity API: the host's and the other stand-ins' handle on the stand-in engine
// (scenes, the frame loop with its trigger and Android plug-in steps, lifecycle messages,
// destruction, prefabs and test reset).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 1f / 60f;

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly Dictionary<int, Action> s_scenes = new Dictionary<int, Action>();
        static readonly List<Object> s_pendingDestroys = new List<Object>();
        static readonly List<AsyncOperation> s_sceneOps = new List<AsyncOperation>();
        static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        public static bool QuitRequested;
        public static bool PermissionDenied;
        public static bool SkipNextAd;
        public static int AdsShowing;

        public static event Action AfterUpdate;
        public static event Action OnReset;

        public static void RegisterScene(int buildIndex, Action builder)
        {
            s_scenes[buildIndex] = builder;
        }

        public static void LoadScene(int buildIndex)
        {
            Action builder = s_scenes[buildIndex];
            foreach (GameObject go in s_objects.ToArray())
            {
                if (go.isLive && (object)go.transform.m_parent == null && !go.m_kept)
                {
                    DestroyNow(go);
                }
            }
            try
            {
                builder();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static AsyncOperation LoadSceneAsync(int buildIndex)
        {
            AsyncOperation op = new AsyncOperation();
            op.m_sceneIndex = buildIndex;
            s_sceneOps.Add(op);
            return op;
        }

        public static void RunFrame()
        {
            Time.Advance();
            foreach (Behaviour b in Running())
            {
                if (!b.m_started && b.m_onEnabled)
                {
                    b.m_started = true;
                    Send(b, "Start");
                }
            }
            // Only Update, LateUpdate and OnGUI are broadcast; Unity also sends FixedUpdate on its
            // fixed timestep, which no frame here ever does.
            SendAll("Update");
            Triggers.Step();
            AndroidPlugins.Step();
            if (AfterUpdate != null)
            {
                foreach (Action handler in AfterUpdate.GetInvocationList())
                {
                    try
                    {
                        handler();
                    }
                    catch (Exception e)
                    {
                        Report(e);
                    }
                }
            }
            Coroutine.RunPhase(false);
            SendAll("LateUpdate");
            // OnGUI is sent once per frame here, whereas Unity calls it at least twice a frame,
            // for the layout and repaint events.
            SendAll("OnGUI");
            Coroutine.RunPhase(true);
            foreach (AsyncOperation op in s_sceneOps.ToArray())
            {
                // Progress climbs by a fixed 0.3 a frame, giving 0.3, 0.6 and then 0.9 on the
                // third frame, when the scene loads if activation is allowed; Unity's progress
                // follows the real load.
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    s_sceneOps.Remove(op);
                    LoadScene(op.m_sceneIndex);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            for (int i = 0; i < s_pendingDestroys.Count; i++)
            {
                DestroyNow(s_pendingDestroys[i]);
            }
            s_pendingDestroys.Clear();
        }

        public static void Reset()
        {
            foreach (GameObject go in s_objects)
            {
                go.m_destroyed = true;
                go.m_dying = true;
                foreach (Component c in go.m_components)
                {
                    c.m_destroyed = true;
                }
            }
            s_objects.Clear();
            s_pendingDestroys.Clear();
            s_sceneOps.Clear();
            Coroutine.s_all.Clear();
            Time.Reset();
            QuitRequested = false;
            PermissionDenied = false;
            SkipNextAd = false;
            AdsShowing = 0;
            Triggers.Reset();
            AndroidPlugins.Reset();
            if (OnReset != null)
            {
                OnReset();
            }
        }

        public static void MakePrefab(GameObject root)
        {
            root.m_prefab = true;
            Refresh(root);
        }

        public static IEnumerable<GameObject> AllObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in s_objects)
            {
                if (go.isLive)
                {
                    list.Add(go);
                }
            }
            return list;
        }

        static List<Behaviour> Running()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in s_objects)
            {
                foreach (Component c in go.m_components)
                {
                    if (c is Behaviour && ((Behaviour)c).m_onEnabled)
                    {
                        list.Add((Behaviour)c);
                    }
                }
            }
            return list;
        }

        static void SendAll(string message)
        {
            foreach (Behaviour b in Running())
            {
                if (b.m_started && b.m_onEnabled)
                {
                    Send(b, message);
                }
            }
        }

        internal static void Refresh(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is Behaviour)
                {
                    RefreshBehaviour((Behaviour)c);
                }
            }
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                Refresh(child.m_gameObject);
            }
        }

        internal static void RefreshBehaviour(Behaviour b)
        {
            GameObject go = b.m_gameObject;
            bool run = !b.m_destroyed && !go.m_dying && go.isLive && go.activeInHierarchy;
            if (run && !b.m_awoken)
            {
                b.m_awoken = true;
                Send(b, "Awake");
                run = !b.m_destroyed && !go.m_dying && go.isLive && go.activeInHierarchy;
            }
            bool enable = run && b.m_enabled;
            if (enable && !b.m_onEnabled)
            {
                b.m_onEnabled = true;
                Send(b, "OnEnable");
            }
            else if (!enable && b.m_onEnabled)
            {
                b.m_onEnabled = false;
                Send(b, "OnDisable");
            }
            if (!run && b is MonoBehaviour)
            {
                Coroutine.Stop((MonoBehaviour)b, null, null);
            }
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed || obj.m_destroying)
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            obj.m_destroying = true;
            s_pendingDestroys.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
            {
                return;
            }
            GameObject root = obj as GameObject;
            if ((object)root == null)
            {
                Component c = obj as Component;
                if ((object)c != null)
                {
                    c.m_destroying = true;
                    EndBehaviour(c);
                    c.m_gameObject.m_components.Remove(c);
                }
                obj.m_destroyed = true;
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            Collect(root, tree);
            foreach (GameObject go in tree)
            {
                go.m_dying = true;
                go.m_destroying = true;
                foreach (Component c in go.m_components)
                {
                    c.m_destroying = true;
                }
            }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    EndBehaviour(c);
                }
            }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.m_components)
                {
                    c.m_destroyed = true;
                }
                go.m_destroyed = true;
                s_objects.Remove(go);
            }
            root.transform.Attach(null);
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.m_children)
            {
                Collect(child.m_gameObject, tree);
            }
        }

        static void EndBehaviour(Component c)
        {
            Behaviour b = c as Behaviour;
            if ((object)b == null)
            {
                return;
            }
            if (b.m_onEnabled)
            {
                b.m_onEnabled = false;
                Send(b, "OnDisable");
            }
            if (b is MonoBehaviour)
            {
                Coroutine.Stop((MonoBehaviour)b, null, null);
            }
            if (b.m_awoken)
            {
                b.m_awoken = false;
                Send(b, "OnDestroy");
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + parameterCount;
            MethodInfo found;
            if (s_methods.TryGetValue(key, out found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_methods[key] = found;
            return found;
        }

        static void Send(Behaviour b, string message)
        {
            MethodInfo m = FindMethod(b.GetType(), message, 0);
            if (m != null)
            {
                Invoke(b, m, null);
            }
        }

        internal static void Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Report(Exception e)
        {
            // Only the type name and message are printed, without the stack trace Unity logs.
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
        }
    }
}
