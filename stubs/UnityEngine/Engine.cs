// Stand-in for the Unity engine's player loop: the host builds scenes and runs frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public static Action<string> sceneBuilder;
        public static bool quit;
        internal static string nextScene;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
        }

        public static GameObject Prefab(GameObject obj)
        {
            scene.Remove(obj);
            return obj;
        }

        public static void RunFrame()
        {
            if (null != nextScene)
            {
                LoadScene();
            }
            Time.time += Time.deltaTime;
            Physics2D.SendTriggers();
            foreach (MonoBehaviour behaviour in Find<MonoBehaviour>())
            {
                if (behaviour != null && behaviour.enabled && behaviour.gameObject.activeSelf)
                {
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        Send(behaviour, "Start");
                    }
                    Send(behaviour, "Update");
                }
            }
            ClickButtons();
            foreach (Routine routine in routines.ToArray())
            {
                // A routine ends here only when its owner is destroyed; Unity also stops
                // coroutines when the owner's GameObject is deactivated.
                if (routine.owner == null || Time.time >= routine.resumeAt && !Step(routine))
                {
                    routines.Remove(routine);
                }
            }
            Input.keyDown = KeyCode.None;
            Input.mouseDown = false;
        }

        static void LoadScene()
        {
            string name = nextScene;
            nextScene = null;
            scene.ToList().ForEach(Object.Destroy);
            sceneBuilder(name);
        }

        static void ClickButtons()
        {
            if (!Input.GetMouseButtonDown(0))
            {
                return;
            }
            foreach (Button button in Find<Button>())
            {
                if (button.GetComponent<Image>().Covers(Input.mousePosition))
                {
                    // Every button under the pointer is clicked here, whereas Unity's event system
                    // clicks only the topmost one.
                    Call(() => button.onClick?.Invoke());
                }
            }
        }

        internal static List<T> Find<T>()
        {
            return scene.Where(obj => obj.activeSelf).SelectMany(obj => obj.components.OfType<T>()).ToList();
        }

        internal static MethodInfo Method(Component component, string name)
        {
            return component.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        internal static void Send(Component component, string message, params object[] args)
        {
            MethodInfo method = Method(component, message);
            if (null != method)
            {
                Call(() => method.Invoke(component, args));
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            if (Step(routine))
            {
                routines.Add(routine);
            }
        }

        static bool Step(Routine routine)
        {
            bool running = false;
            Call(() => running = routine.steps.MoveNext());
            WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
            routine.resumeAt = Time.time + (null == wait ? Time.deltaTime : wait.seconds);
            return running;
        }

        // As the engine does, an error in a script is printed and the frame goes on.
        static void Call(Action action)
        {
            try
            {
                action();
            }
            catch (Exception error)
            {
                error = error.GetBaseException();
                Console.WriteLine(error.GetType().Name + ": " + error.Message);
            }
        }
    }
}
