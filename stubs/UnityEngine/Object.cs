// Stand-in for Unity's scene objects (UnityEngine.Object, GameObject, Component, Transform, MonoBehaviour):
// only what the game's scripts call. Not Unity: no rendering; rotation is kept but ignored by moves;
// setting a parent keeps the local values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static Object Instantiate(Object original)
        {
            var map = new Dictionary<object, object>();
            // Only a GameObject may be passed, so a component makes this cast throw, unlike Unity,
            // which clones the component's GameObject and returns the cloned component.
            var copy = ((GameObject)original).CopyTree(map);
            copy.name += "(Clone)";
            foreach (var c in map.Values.OfType<MonoBehaviour>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is object v && map.TryGetValue(v, out var mine))
                            f.SetValue(c, mine);
            return copy;
        }

        /// <summary>
        /// Only a GameObject is accepted, so a component throws here, unlike Unity, which removes
        /// just that component; a destroyed object also never compares equal to null as in Unity.
        /// </summary>
        public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(transform);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        public Component AddComponent(string className) =>
            Add((Component)Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null)));

        Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value = null)
        {
            // A behaviour without the method is skipped silently, unlike Unity's default
            // SendMessage, which logs an error when nothing receives it.
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(b, methodName, value);
        }

        // 按路径从根查找, 只找激活的物体
        public static GameObject Find(string path)
        {
            // The search starts at root objects, so a name without slashes finds only a root,
            // unlike Unity, which finds a matching active object anywhere in the hierarchy.
            IEnumerable<Transform> level = Engine.roots;
            Transform found = null;
            foreach (var part in path.Split('/'))
            {
                found = level.FirstOrDefault(t => t.name == part && t.gameObject.activeSelf);
                if (found == null) return null;
                level = found.children;
            }
            return found.gameObject;
        }

        internal GameObject CopyTree(Dictionary<object, object> map)
        {
            var go = new GameObject(name) { active = active };
            map[this] = go;
            foreach (var c in components)
            {
                var k = c is Transform ? go.transform : go.Add(c.Copy());
                map[c] = k;
            }
            go.transform.localPosition = transform.localPosition;
            go.transform.localRotation = transform.localRotation;
            go.transform.localScale = transform.localScale;
            foreach (var child in transform.children)
                child.gameObject.CopyTree(map).transform.parent = go.transform;
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>
        /// rotation is the local rotation, ignoring parents, unlike Unity, where it is the world
        /// rotation.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform parent
        {
            get => parentTransform;
            set
            {
                (parentTransform == null ? Engine.roots : parentTransform.children).Remove(this);
                parentTransform = value;
                (value == null ? Engine.roots : value.children).Add(this);
            }
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
        public Vector3 position => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);

        // 按世界单位移动: 本地的移动是 v 除以父物体的缩放
        public void Translate(Vector3 v)
        {
            var s = parent == null ? Vector3.one : parent.lossyScale;
            localPosition += new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Component Copy()
        {
            var c = (MonoBehaviour)base.Copy();
            c.started = false;
            return c;
        }

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }
}
