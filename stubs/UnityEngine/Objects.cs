// A stand-in for the Unity engine, not the engine: its objects, components and scene, as the game scripts use them.
namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A copy of the object and its components, placed under the parent.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            // Only components are copied, each one shallowly; Unity's Instantiate also clones the
            // child objects.
            foreach (var component in original.components.Where(c => c is not Transform))
            {
                copy.components.Add(component.CopyTo(copy));
            }
            copy.transform.SetParent(parent);
            return copy;
        }

        /// <summary>
        /// Inactive objects are found here, whereas Unity's FindObjectOfType skips them.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.scene.SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class ScriptableObject : Object { }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;
        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine to its first yield now, then one step a frame.
        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.routines.Add(routine);
            }
        }
    }

    public class Transform : Component
    {
        private float yaw;
        private readonly List<Transform> children = new();
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Vector3 forward => new(MathF.Sin(yaw * MathF.PI / 180f), 0f, MathF.Cos(yaw * MathF.PI / 180f));

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only the y part is kept, as one yaw angle, whereas Unity rotates about all three axes.
        /// </summary>
        public void Rotate(Vector3 eulers) => yaw += eulers.y;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class RectTransform
    {
        public Vector3 anchoredPosition;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }
}
