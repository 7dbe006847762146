// Stand-in for the Unity engine's player loop, Time, Input and scene serialization. Host holds the
// few members by which the example drives it: start a fresh scene, press a key, play frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> roots = new List<GameObject>();
        private static int frame;
        private static bool loading;
        private static List<(int frame, MonoBehaviour target, string method)> invokes = new List<(int, MonoBehaviour, string)>();
        internal static List<AsyncOperation> operations = new List<AsyncOperation>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>
        /// Drops the scene that was loaded and reads PlayerPrefs again, as a new launch does. What is
        /// built from here on is the scene being loaded; it wakes at the first frame.
        /// </summary>
        public static void NewScene()
        {
            foreach (GameObject gameObject in AllObjects())
            {
                gameObject.destroyed = true;
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            roots.Clear();
            invokes.Clear();
            operations.Clear();
            keysDown.Clear();
            frame = 0;
            PlayerPrefs.Reload();
            loading = true;
        }

        /// <summary>
        /// The key counts as pressed during the next frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            keysDown.Add(key);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame: Start before a script's first Update, Update while active and enabled, then
        /// each Invoke whose time has come and the scenes being loaded.
        /// </summary>
        public static void Frame()
        {
            if (loading)
            {
                loading = false;
                roots.ToList().ForEach(Wake);
            }
            var scripts = ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => s.enabled && !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.enabled && s.started && s.gameObject.activeInHierarchy))
            {
                script.Call("Update");
            }
            frame++;
            foreach (var due in invokes.Where(i => i.frame <= frame).ToList())
            {
                invokes.Remove(due);
                due.target.Call(due.method);
            }
            operations.ToList().ForEach(o => o.Step());
            keysDown.Clear();
        }

        internal static void Schedule(MonoBehaviour target, string method, float seconds)
        {
            invokes.Add((frame + (int)Math.Round(seconds / Time.deltaTime), target, method));
        }

        /// <summary>
        /// Awake, once, for each script of an active object and those below it; a scene being loaded
        /// waits for its first frame.
        /// </summary>
        internal static void Wake(GameObject gameObject)
        {
            if (loading || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList())
            {
                script.awoken = true;
                Serialization.Fill(script);
                script.Call("Awake");
            }
            foreach (Transform child in gameObject.transform)
            {
                Wake(child.gameObject);
            }
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<GameObject>(roots.AsEnumerable().Reverse());
            while (stack.Count > 0)
            {
                GameObject next = stack.Pop();
                yield return next;
                for (int i = next.transform.childCount - 1; i >= 0; i--)
                {
                    stack.Push(next.transform.GetChild(i).gameObject);
                }
            }
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return AllObjects().Where(g => g.activeInHierarchy).ToList();
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return 0.02f; }
        }
    }

    public enum KeyCode { C = 99, D = 100 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Host.keysDown.Contains(key);
        }
    }

    /// <summary>
    /// Unity's rules for the fields that a scene or a prefab keeps: public or [SerializeField] ones.
    /// </summary>
    internal static class Serialization
    {
        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != null && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        yield return field;
                    }
                }
            }
        }

        private static bool IsSerializableClass(Type type)
        {
            return type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type) && type != typeof(string);
        }

        /// <summary>
        /// A list, an array, a UnityEvent or a [Serializable] class in a kept field is never null.
        /// </summary>
        internal static void Fill(object target)
        {
            foreach (FieldInfo field in Fields(target.GetType()))
            {
                Type type = field.FieldType;
                object value = field.GetValue(target);
                if (value == null && (type.IsArray || typeof(IList).IsAssignableFrom(type) || typeof(Events.UnityEventBase).IsAssignableFrom(type) || IsSerializableClass(type)))
                {
                    value = type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type);
                    field.SetValue(target, value);
                }
                if (value is IList list)
                {
                    foreach (object item in list)
                    {
                        if (item != null && IsSerializableClass(item.GetType()))
                        {
                            Fill(item);
                        }
                    }
                }
                else if (value != null && IsSerializableClass(type))
                {
                    Fill(value);
                }
            }
        }

        internal static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo field in Fields(from.GetType()))
            {
                field.SetValue(to, Copy(field.GetValue(from), map));
            }
        }

        /// <summary>
        /// Objects of the cloned tree become the clone's own; a UnityEvent starts without the
        /// listeners that scripts added; lists, arrays and [Serializable] classes are copied deep.
        /// </summary>
        private static object Copy(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Object)
            {
                return map.TryGetValue(value, out object mapped) ? mapped : value;
            }
            if (value is Events.UnityEventBase)
            {
                return Activator.CreateInstance(value.GetType());
            }
            if (value is IList list)
            {
                IList copy = value is Array array ? Array.CreateInstance(array.GetType().GetElementType(), array.Length) : (IList)Activator.CreateInstance(value.GetType());
                for (int i = 0; i < list.Count; i++)
                {
                    object item = Copy(list[i], map);
                    if (copy.IsFixedSize)
                    {
                        copy[i] = item;
                    }
                    else
                    {
                        copy.Add(item);
                    }
                }
                return copy;
            }
            object result = Activator.CreateInstance(value.GetType());
            CopyFields(value, result, map);
            return result;
        }
    }
}
