// Stand-in for the Unity engine: not the engine, only the members that GameController calls and the
// least that example/Program.cs needs to drive it (frames, coroutines, held keys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private class Routine
        {
            public string Name;
            public IEnumerator Body;
            public float Wait;
        }

        private readonly List<Routine> routines = new List<Routine>();

        /// <summary>
        /// Runs the named method's IEnumerator at once to its first yield.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Routine routine = new Routine { Name = methodName, Body = (IEnumerator)method.Invoke(this, null) };
            routines.Add(routine);
            Step(routine);
        }

        public void StopCoroutine(string methodName)
        {
            routines.RemoveAll(routine => routine.Name == methodName);
        }

        /// <summary>
        /// Called by the frame loop after Update: resumes each coroutine whose WaitForSeconds has
        /// passed in scaled time.
        /// </summary>
        public void RunCoroutines()
        {
            foreach (Routine routine in routines.ToArray())
            {
                routine.Wait = routine.Wait - Time.deltaTime;
                // The tolerance keeps float steps of 0.1 from needing one frame more than a second.
                if (routine.Wait <= 0.0001f && routines.Contains(routine))
                {
                    Step(routine);
                }
            }
        }

        private void Step(Routine routine)
        {
            if (routine.Body.MoveNext())
            {
                WaitForSeconds wait = routine.Body.Current as WaitForSeconds;
                // Any other yielded value resumes on the next RunCoroutines call; Unity would wait
                // for a yielded IEnumerator to finish first.
                routine.Wait = wait == null ? 0 : wait.Seconds;
            }
            else
            {
                routines.Remove(routine);
            }
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
        }

        public bool activeSelf { get; private set; }

        /// <summary>
        /// Only sets the flag; in Unity deactivating also stops coroutines on the object and
        /// deactivates its children in the hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            // The name is copied once here; in Unity a component's name always reads and writes
            // its GameObject's name.
            component.name = name;
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public Transform Find(string childName)
        {
            // Matches only a direct child's exact name; Unity's Find also accepts a "parent/child"
            // path.
            return children.Find(child => child.gameObject.name == childName);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red
        {
            get { return new Color(1, 0, 0, 1); }
        }

        public static Color green
        {
            get { return new Color(0, 1, 0, 1); }
        }

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }
    }

    public class Sprite : Object
    {
    }

    public static class Mathf
    {
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }
    }

    public static class Random
    {
        private static readonly System.Random Source = new System.Random();

        /// <summary>
        /// The integer range excludes max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return Source.Next(min, max);
        }
    }

    /// <summary>
    /// Kept in memory; an unset key reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> Values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// A plain field that the frame loop sets; in Unity deltaTime is read-only and measured by
        /// the engine.
        /// </summary>
        public static float deltaTime;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        /// <summary>
        /// The keys the frame loop holds down for the current frame.
        /// </summary>
        public static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return HeldKeys.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static bool QuitCalled;

        public static void Quit()
        {
            Console.WriteLine("Application: quit");
            // Only sets the flag the loop checks; Unity's Quit ends the running player.
            QuitCalled = true;
        }
    }

    public class WaitForSeconds
    {
        public readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public class LocalUser
    {
        public bool authenticated;
    }

    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Social: score " + score + " reported to " + board);
            callback(true);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
    }

    public class InputField : Component
    {
        public string text = string.Empty;
        public bool interactable = true;
        public Text textComponent;
    }
}
