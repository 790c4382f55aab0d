// A stand-in for the Unity engine, not the engine: the engine's own part, for example/ and the tests.
// It holds the one live scene, plays its frames, reports contacts, feeds the input axes and
// writes the fields that loading a scene sets.
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new();
        internal static readonly List<System.Collections.IEnumerator> routines = new();
        internal static readonly List<AsyncOperation> loads = new();
        internal static readonly Dictionary<string, float> axes = new();

        public static void NewScene()
        {
            scene.Clear();
            routines.Clear();
            loads.Clear();
            axes.Clear();
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        // Writes a field by name, private [SerializeField] ones too, as loading a scene does.
        public static void Set(object target, string field, object value)
        {
            var info = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            (info ?? throw new MissingFieldException(target.GetType().Name, field)).SetValue(target, value);
        }

        // Awake on every script not yet awake, then Start on those not yet started, then Update on all,
        // then one step of each coroutine and scene load.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var scripts = scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var script in scripts.Where(s => !s.awoken))
            {
                script.awoken = true;
                Call(script, "Awake");
            }
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            scripts.ForEach(script => Call(script, "Update"));
            routines.RemoveAll(routine => !routine.MoveNext());
            loads.ForEach(load => load.Step());
        }

        // A contact between two objects: each one's scripts get OnCollisionEnter with the other.
        public static void Touch(GameObject a, GameObject b)
        {
            Collide(a, b);
            Collide(b, a);
        }

        private static void Collide(GameObject self, GameObject other)
        {
            foreach (var script in self.components.OfType<MonoBehaviour>().ToList())
            {
                Call(script, "OnCollisionEnter", new Collision { gameObject = other });
            }
        }

        private static void Call(MonoBehaviour script, string method, params object[] args) =>
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
