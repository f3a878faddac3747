// Stand-in for the game engine, not the engine itself: the frame loop that the engine runs. The
// start (example/) and the tests load the scene's objects with Load and run frames with Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<Component> live = new List<Component>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<Routine> itsRoutines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> itsMethods = new Dictionary<(Type, string), MethodInfo>();
        private static int itsFrame;

        private sealed class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public int frame;
            public bool done;
        }

        /// <summary>Puts the trees in the scene; every active object gets Awake and OnEnable before any Start.</summary>
        public static void Load(params GameObject[] roots)
        {
            foreach (var theObject in roots.SelectMany(r => r.transform.Tree()).Select(t => t.gameObject))
            {
                theObject.inScene = true;
                sceneObjects.Add(theObject);
                live.AddRange(theObject.components);
            }
            foreach (var theRoot in roots.Where(r => r.activeInHierarchy)) Activate(theRoot);
        }

        /// <summary>Runs one frame of 1/60 s: Start, Update, coroutines, particles and triggers, then destroys.</summary>
        public static void Step()
        {
            itsFrame++;
            Time.current += Time.deltaTime;
            foreach (var theComponent in live.ToArray().Where(c => !c.started && Runs(c)))
            {
                theComponent.started = true;
                if (Call(theComponent, "Start") is IEnumerator theRoutine) StartRoutine((MonoBehaviour)theComponent, theRoutine);
            }
            foreach (var theComponent in live.ToArray().Where(c => c.started && Runs(c))) Call(theComponent, "Update");
            foreach (var theRoutine in itsRoutines.ToArray().Where(r => r.frame < itsFrame)) Advance(theRoutine);
            itsRoutines.RemoveAll(r => r.done);
            ParticleSystem.Simulate();
            Physics2D.Simulate();
            foreach (var theObject in destroyQueue.ToArray()) Remove(theObject);
            destroyQueue.Clear();
            live.RemoveAll(c => c.destroyed);
            sceneObjects.RemoveAll(o => o.destroyed);
            Input.EndFrame();
        }

        /// <summary>Empties the scene and sets time, input and the engine's settings back to their start.</summary>
        public static void Reset()
        {
            sceneObjects.Clear();
            live.Clear();
            destroyQueue.Clear();
            itsRoutines.Clear();
            itsFrame = 0;
            Time.current = 0;
            Input.Reset();
            ParticleSystem.flying.Clear();
            Physics2D.Reset();
            Cursor.visible = true;
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
            AudioListener.volume = 1f;
            Application.Reset();
        }

        /// <summary>Alive, on an object active in hierarchy, and enabled where it can be disabled.</summary>
        internal static bool Runs(Component c) =>
            !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);

        internal static void Activate(GameObject theObject)
        {
            foreach (var theComponent in theObject.components.ToArray())
            {
                if (!theComponent.awoken)
                {
                    theComponent.awoken = true;
                    Call(theComponent, "Awake");
                }
                if (!(theComponent is Behaviour b) || b.enabled) Call(theComponent, "OnEnable");
            }
            foreach (var theChild in theObject.transform.children.ToArray().Where(c => c.gameObject.activeSelf))
                Activate(theChild.gameObject);
        }

        private static void Remove(Object theObject)
        {
            if (theObject is GameObject theGameObject)
            {
                theGameObject.transform.SetParent(null);
                foreach (var theTransform in theGameObject.transform.Tree())
                {
                    theTransform.gameObject.destroyed = true;
                    theTransform.gameObject.components.ForEach(c => c.destroyed = true);
                }
            }
            else
            {
                if (theObject is Component theComponent) theComponent.gameObject.components.Remove(theComponent);
                theObject.destroyed = true;
            }
        }

        /// <summary>Runs the routine to its first yield at once; none starts on an inactive object.</summary>
        internal static Coroutine StartRoutine(MonoBehaviour theOwner, IEnumerator theRoutine)
        {
            if (!theOwner.gameObject.activeInHierarchy) return null;
            var theNew = new Routine { owner = theOwner };
            theNew.stack.Push(theRoutine);
            itsRoutines.Add(theNew);
            Advance(theNew);
            return new Coroutine();
        }

        /// <summary>Stopped routines finish the step they are in, up to its next yield.</summary>
        internal static void StopRoutines(IEnumerable<Component> theOwners)
        {
            var theSet = new HashSet<object>(theOwners, ReferenceEqualityComparer.Instance);
            foreach (var theRoutine in itsRoutines.Where(r => theSet.Contains(r.owner))) theRoutine.done = true;
        }

        /// <summary>A yielded IEnumerator runs nested, and the outer routine waits for it to end.</summary>
        private static void Advance(Routine theRoutine)
        {
            while (!theRoutine.done)
            {
                if (theRoutine.owner.destroyed || theRoutine.stack.Count == 0)
                {
                    theRoutine.done = true;
                    break;
                }
                var theTop = theRoutine.stack.Peek();
                bool theMore;
                try { theMore = theTop.MoveNext(); }
                catch (Exception e)
                {
                    Report(e);
                    theRoutine.done = true;
                    break;
                }
                if (!theMore) theRoutine.stack.Pop();
                else if (theTop.Current is IEnumerator theNested) theRoutine.stack.Push(theNested);
                else
                {
                    theRoutine.frame = itsFrame;
                    break;
                }
            }
        }

        internal static object Call(Component theComponent, string theName)
        {
            var theMethod = FindMethod(theComponent.GetType(), theName);
            return theMethod == null ? null : Call(theComponent, theMethod, null);
        }

        /// <summary>As in the engine, an exception in a script is printed and the frame goes on.</summary>
        internal static object Call(Component theComponent, MethodInfo theMethod, object[] theArguments)
        {
            try { return theMethod.Invoke(theComponent, theArguments); }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        private static void Report(Exception e) => Console.Error.WriteLine("error: " + e);

        /// <summary>A method of any access with one parameter or none, found up the class tree.</summary>
        internal static MethodInfo FindMethod(Type theType, string theName)
        {
            if (!itsMethods.TryGetValue((theType, theName), out var theMethod))
            {
                for (var t = theType; theMethod == null && t != null; t = t.BaseType)
                    theMethod = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                                 .FirstOrDefault(m => m.Name == theName && m.GetParameters().Length <= 1);
                itsMethods[(theType, theName)] = theMethod;
            }
            return theMethod;
        }
    }

    /// <summary>Waits, as a nested routine, until the time has passed.</summary>
    public sealed class WaitForSeconds : IEnumerator
    {
        private readonly float itsEnd;
        public WaitForSeconds(float seconds) { itsEnd = Time.time + seconds; }
        public object Current => null;
        public bool MoveNext() => Time.time < itsEnd;
        public void Reset() { }
    }

    /// <summary>Waits, as a nested routine, while the predicate holds.</summary>
    public sealed class WaitWhile : IEnumerator
    {
        private readonly Func<bool> itsPredicate;
        public WaitWhile(Func<bool> predicate) { itsPredicate = predicate; }
        public object Current => null;
        public bool MoveNext() => itsPredicate();
        public void Reset() { }
    }
}
