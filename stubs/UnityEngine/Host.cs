// Stand-in's own host API (not Unity's): the scene, loading and the frame loop for running the scripts without Unity.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool loading;
        internal static int frame;
        static readonly List<Timer> invokes = new List<Timer>();
        static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
        static double fixedTimeLeft;

        class Timer { public MonoBehaviour owner; public string method; public double due; public float repeat; }

        // All live scene objects (inactive ones and the prefabs under their inactive root included).
        public static IEnumerable<GameObject> Objects { get { return scene.Where(g => !g.m_destroyed).ToList(); } }

        // Empties the scene (no callbacks), Time back to 0, Input cleared, physics settings back to default.
        public static void Reset()
        {
            foreach (GameObject go in scene)
            {
                go.m_destroyed = true;
                foreach (Component c in go.components) c.m_destroyed = true;
            }
            scene.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            loading = false;
            frame = 0;
            fixedTimeLeft = 0;
            Time.Reset();
            Input.Clear();
            Physics.Reset();
        }

        // Objects created and components added until EndLoad are not awoken yet, as when Unity loads a scene.
        public static void BeginLoad() { loading = true; }

        // Awake on every behaviour of the objects active in the hierarchy, in creation order; Start comes before their first Update.
        public static void EndLoad()
        {
            loading = false;
            foreach (GameObject go in scene.ToArray()) go.Wake(false);
        }

        // One frame: Input.BeginFrame; Time advances by dt*timeScale; Start for new behaviours; fixed steps of
        // Time.fixedDeltaTime (FixedUpdate, then physics: movement and OnTriggerEnter/OnCollisionEnter); Start for new;
        // Update; Invoke/InvokeRepeating due; coroutines; LateUpdate; OnGUI; destroy queue; Input.EndFrame.
        public static void Step(float dt)
        {
            Input.BeginFrame();
            frame++;
            Time.Advance(dt);
            float frameDelta = Time.deltaTime;
            RunStarts();
            fixedTimeLeft += frameDelta;
            float h = Time.fixedDeltaTime;
            while (h > 0f && fixedTimeLeft >= h - 1e-6)
            {
                fixedTimeLeft -= h;
                Time.deltaTime = h;
                CallAll("FixedUpdate");
                Physics.Simulate(h);
            }
            Time.deltaTime = frameDelta;
            RunStarts();
            CallAll("Update");
            RunInvokes();
            RunCoroutines();
            CallAll("LateUpdate");
            CallAll("OnGUI");
            RunDestroyQueue();
            Input.EndFrame();
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            int n = (int)System.Math.Round(seconds / dt);
            for (int i = 0; i < n; i++) Step(dt);
        }

        static bool Runs(MonoBehaviour b) { return !b.m_destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static void RunStarts()
        {
            bool again = true;
            while (again)
            {
                again = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (!b.awoken || b.started || !Runs(b)) continue;
                    b.started = true;
                    again = true;
                    if (MonoBehaviour.Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
                }
            }
        }

        static void CallAll(string method)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Runs(b)) MonoBehaviour.Call(b, method);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Timer { owner = owner, method = method, due = Time.exactTime + time, repeat = repeat });
        }

        static void RunInvokes()
        {
            foreach (Timer t in invokes.ToArray())
            {
                for (int n = 0; n < 100 && !t.owner.m_destroyed && t.due <= Time.exactTime + 1e-6; n++)
                {
                    MonoBehaviour.CallMessage(t.owner, t.method, null);
                    if (t.repeat > 0f) t.due += t.repeat; else { t.owner = null; break; }
                }
                if (t.owner == null || t.owner.m_destroyed) invokes.Remove(t);
            }
        }

        // Coroutines go on while their behaviour lives and its object is active (they stop when it is deactivated).
        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.m_destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.Ready) c.Advance();
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void QueueDestroy(Object obj, float t) { destroyQueue.Add((obj, Time.exactTime + t)); }

        static void RunDestroyQueue()
        {
            var due = destroyQueue.Where(e => e.due <= Time.exactTime + 1e-6).ToList();
            if (due.Count == 0) return;
            destroyQueue.RemoveAll(e => e.due <= Time.exactTime + 1e-6);
            // Destroyed behaviours get no OnDisable or OnDestroy here, unlike Unity, which sends
            // both.
            foreach (var e in due) DestroyNow(e.obj);
            scene.RemoveAll(g => g.m_destroyed);
            behaviours.RemoveAll(b => b.m_destroyed);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            if (obj is GameObject go)
            {
                Transform p = go.transform.m_parent;
                if (p != null) p.m_children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (obj is Component c && !(obj is Transform))
            {
                c.m_destroyed = true;
                if (c.gameObject != null) c.gameObject.components.Remove(c);
            }
            else if (!(obj is Transform)) obj.m_destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform t in go.transform.m_children) DestroyTree(t.gameObject);
            go.m_destroyed = true;
            foreach (Component c in go.components) c.m_destroyed = true;
        }
    }
}
