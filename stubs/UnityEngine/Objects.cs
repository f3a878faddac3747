// Stand-in for the game engine, not the engine itself: objects, game objects, components and
// transforms, with only the members that the game's scripts and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; } = "";

        // A destroyed object compares equal to null and tests false, as in the engine.
        public static implicit operator bool(Object theObject) => !(theObject is null) && !theObject.destroyed;
        public static bool operator ==(Object a, Object b) => (!a || !b) ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>The object goes at the end of the frame.</summary>
        public static void Destroy(Object theObject) => Engine.destroyQueue.Add(theObject);

        public static GameObject Instantiate(GameObject original) =>
            Instantiate(original, original.transform.position, Quaternion.identity);

        /// <summary>Clones the whole tree; Awake and OnEnable of the clone run at once.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            // The rotation argument is ignored here, unlike Unity, which applies it to the clone.
            var theMap = new Dictionary<Object, Object>();
            var theClone = original.CloneTree(theMap);
            foreach (var thePair in theMap.Where(p => p.Key is Component))
                for (var theType = thePair.Key.GetType(); theType != typeof(Object); theType = theType.BaseType)
                    foreach (var theField in theType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (theField.GetValue(thePair.Value) is Object theValue && theMap.TryGetValue(theValue, out var theNew))
                            theField.SetValue(thePair.Value, theNew);
            theClone.name = original.name + "(Clone)";
            theClone.transform.SetParent(parent);
            theClone.transform.position = position;
            Engine.Load(theClone);
            return theClone;
        }

        /// <summary>Active scene objects that are, or carry, a T.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.sceneObjects.Where(o => o && o.activeInHierarchy)
                  .SelectMany(o => o is T t ? new[] { t } : o.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool inScene;
        private bool itsActive = true;

        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name = "", params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (var theType in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(theType);
        }

        public bool activeSelf => itsActive;
        public bool activeInHierarchy => itsActive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type theType)
        {
            var theComponent = (Component)Activator.CreateInstance(theType, true);
            theComponent.gameObject = this;
            components.Add(theComponent);
            return theComponent;
        }

        public void SetActive(bool value)
        {
            if (value == itsActive) return;
            var theWasActive = transform.GetComponentsInChildren<Transform>(true).Where(t => t.gameObject.activeInHierarchy).ToList();
            itsActive = value;
            if (!inScene) return;
            if (value && activeInHierarchy) Engine.Activate(this);
            else Engine.StopRoutines(theWasActive.SelectMany(t => t.gameObject.components));
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.Tree().Where(t => includeInactive || t.gameObject.activeInHierarchy)
                     .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        /// <summary>Calls the method of that name, of any access, with one argument or none.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options are ignored: with RequireReceiver, Unity logs an error when no component
            // has the method, while this stub stays silent.
            foreach (var theComponent in components.ToArray())
            {
                var theMethod = Engine.FindMethod(theComponent.GetType(), methodName);
                if (theMethod != null && !theComponent.destroyed)
                    Engine.Call(theComponent, theMethod, theMethod.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            foreach (var theTransform in transform.Tree().ToArray())
                theTransform.gameObject.SendMessage(methodName, null, options);
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) =>
            Engine.sceneObjects.FirstOrDefault(o => o && o.tag == tag && o.activeInHierarchy);

        internal GameObject CloneTree(Dictionary<Object, Object> theMap)
        {
            var theClone = (GameObject)MemberwiseClone();
            theClone.inScene = false;
            theClone.components = new List<Component>();
            theMap[this] = theClone;
            foreach (var theComponent in components)
            {
                var theCopy = (Component)theComponent.MemberwiseClone();
                theCopy.gameObject = theClone;
                theClone.components.Add(theCopy);
                theMap[theComponent] = theCopy;
            }
            theClone.transform = (Transform)theMap[transform];
            theClone.transform.children = new List<Transform>();
            foreach (var theChild in transform.children)
                theChild.gameObject.CloneTree(theMap).transform.SetParent(theClone.transform, false);
            return theClone;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => gameObject.BroadcastMessage(methodName, options);

        internal new object MemberwiseClone() => base.MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null));

        public void StopAllCoroutines() => Engine.StopRoutines(new[] { this });

        /// <summary>
        /// This writes to the console rather than to Unity's log.
        /// </summary>
        public static void print(object message) => Console.WriteLine(message);
    }

    /// <summary>World position is the parent's position plus the local one; rotation and scale do not compose.</summary>
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        private Transform itsParent;

        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        /// <summary>
        /// Forward is always world +Z here, whatever localEulerAngles holds, unlike Unity, where it
        /// follows the rotation.
        /// </summary>
        public Vector3 forward => new Vector3(0f, 0f, 1f);
        public int childCount => children.Count;

        public Vector3 position
        {
            get => itsParent is null ? localPosition : itsParent.position + localPosition;
            set => localPosition = itsParent is null ? value : value - itsParent.position;
        }

        public Transform parent { get => itsParent; set => SetParent(value); }

        public void SetParent(Transform theParent, bool worldPositionStays = true)
        {
            var thePosition = position;
            itsParent?.children.Remove(this);
            itsParent = theParent;
            itsParent?.children.Add(this);
            if (worldPositionStays) position = thePosition;
        }

        /// <summary>A child by name, inactive ones too; a path such as "a/b" goes down level by level.</summary>
        public Transform Find(string path) =>
            path.Split('/').Aggregate(this, (t, n) => t?.children.FirstOrDefault(c => c.name == n));

        public void DetachChildren()
        {
            foreach (var theChild in children.ToArray()) theChild.SetParent(null);
        }

        /// <summary>
        /// The relativeTo argument is ignored, and the translation is added to localPosition
        /// without any rotation, whereas in Unity Space.Self moves along the object's own axes and
        /// Space.World along the world axes.
        /// </summary>
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) => localPosition += translation;
        public void Rotate(Vector3 eulers) => localEulerAngles += eulers;

        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.ToArray().SelectMany(c => c.Tree()));
    }

    public class RectTransform : Transform { }
}
