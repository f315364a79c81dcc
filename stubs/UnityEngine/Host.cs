// Stand-in for Unity's player loop, the host's part: it runs the scene's frames, the scripts' Start, FixedUpdate
// and Update, their coroutines, the end-of-frame destruction, and delivers button clicks.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wake;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static List<Routine> routines = new List<Routine>();
        static double clock;

        // A new scene starts without the objects of the last one.
        public static void NewScene()
        {
            objects.Clear();
            destroyed.Clear();
            started.Clear();
            routines.Clear();
        }

        public static void Frame(float seconds)
        {
            clock += seconds;
            Time.time = (float)clock;
            Time.deltaTime = seconds;
            foreach (MonoBehaviour behaviour in Running())
            {
                if (started.Add(behaviour))
                {
                    Call(behaviour, "Start", null);
                }
            }
            // FixedUpdate runs once a frame with the frame's deltaTime here, unlike Unity, which
            // runs it on its own fixed step, zero or more times a frame.
            foreach (string methodName in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour behaviour in Running())
                {
                    if (started.Contains(behaviour))
                    {
                        Call(behaviour, methodName, null);
                    }
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.wake <= Time.time && routines.Remove(routine))
                {
                    Step(routine);
                }
            }
            foreach (GameObject gameObject in destroyed.ToArray())
            {
                Remove(gameObject);
            }
            destroyed.Clear();
        }

        // A click reaches the button's handlers when the button is on and can be pressed.
        public static void Click(Button button)
        {
            if (button.interactable && button.gameObject.activeInHierarchy)
            {
                button.onClick.Invoke();
            }
        }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects.ToArray())
            {
                foreach (Component component in gameObject.components)
                {
                    if (component is MonoBehaviour behaviour && behaviour.enabled && gameObject.activeInHierarchy)
                    {
                        running.Add(behaviour);
                    }
                }
            }
            return running;
        }

        internal static void Call(Component target, string methodName, object value)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }

        // Runs the routine up to its next yield; a WaitForSeconds holds it until its time has run out.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Step(new Routine { owner = owner, body = body });
        }

        static void Step(Routine routine)
        {
            if (routine.body.MoveNext())
            {
                WaitForSeconds wait = routine.body.Current as WaitForSeconds;
                // A yield of null sets wake to the current time. A routine started during Update
                // therefore resumes in the routine pass of the same frame here, unlike Unity,
                // where it waits for the next frame.
                routine.wake = Time.time + (wait == null ? 0 : wait.seconds);
                routines.Add(routine);
            }
        }

        // Takes the object out with its children; their coroutines stop.
        static void Remove(GameObject gameObject)
        {
            objects.Remove(gameObject);
            // Coroutines stop only on destruction here; Unity also stops them when their object is
            // deactivated.
            routines.RemoveAll(routine => routine.owner.gameObject == gameObject);
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Remove(child.gameObject);
            }
        }
    }
}
