// Stand-in for the Unity engine: the machinery that runs the scripts (scene, prefabs, frames,
// coroutines, messages, level loading), driven by the start in stubs/Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        public const float FrameTime = 0.05f;
        public static readonly List<GameObject> scene = new List<GameObject>();
        public static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        /// <summary>Builds the named level's objects into the emptied scene.</summary>
        public static Action<string> buildScene;
        public static string pendingLevel;
        public static bool quit;
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();

        /// <summary>Takes the object and its children out of the scene, so that only copies of it run.</summary>
        public static GameObject Prefab(GameObject gameObject)
        {
            HashSet<GameObject> prefab = Tree(gameObject).ToHashSet();
            scene.RemoveAll(prefab.Contains);
            return gameObject;
        }

        private static IEnumerable<GameObject> Tree(GameObject root)
        {
            return new[] { root }.Concat(root.transform.children.SelectMany(c => Tree(c.gameObject)));
        }

        /// <summary>One frame: Start for new active behaviours, Update, coroutines (an inactive object's stop), then destroys and a level load.</summary>
        public static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Time.realtimeSinceStartup += FrameTime;
            List<MonoBehaviour> live = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in live.Where(b => b.gameObject.activeInHierarchy && scene.Contains(b.gameObject)))
            {
                Call(behaviour, "Update");
            }
            foreach (var coroutine in coroutines.ToList())
            {
                if (!coroutine.owner.gameObject.activeInHierarchy || !scene.Contains(coroutine.owner.gameObject))
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.wake <= Time.time)
                {
                    coroutines.Remove(coroutine);
                    StartCoroutine(coroutine.owner, coroutine.routine);
                }
            }
            foreach (GameObject gameObject in destroyed.ToList())
            {
                gameObject.transform.parent = null;
                Tree(gameObject).ToList().ForEach(Remove);
            }
            destroyed.Clear();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                scene.ToList().ForEach(Remove);
                coroutines.Clear();
                Application.loadedLevelName = level;
                Time.timeSinceLevelLoad = 0;
                buildScene(level);
            }
        }

        private static void Remove(GameObject gameObject)
        {
            if (scene.Remove(gameObject))
            {
                gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, "OnDestroy"));
            }
        }

        /// <summary>Runs the routine to its next yield; a WaitForSeconds resumes it after that much scaled time.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        /// <summary>Holds the key for one frame and releases it in the next.</summary>
        public static void Key(KeyCode key)
        {
            Input.held.Add(key);
            Frame();
            Input.held.Remove(key);
            Input.released.Add(key);
            Frame();
            Input.released.Remove(key);
        }

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, copies);
            copy.name = original.name + "(Clone)";
            copy.activeSelf = true;
            foreach (Component component in copies.Values.OfType<Component>())
            {
                foreach (FieldInfo field in component.GetType().GetFields(Members))
                {
                    if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object mapped))
                    {
                        field.SetValue(component, mapped);
                    }
                }
            }
            Enable(copy);
            return copy;
        }

        private static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Skip(1))
            {
                Component duplicate = (Component)component.Copy();
                duplicate.gameObject = copy;
                copy.components.Add(duplicate);
                copies[component] = duplicate;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copies).transform.parent = copy.transform;
            }
            return copy;
        }

        /// <summary>OnEnable for the behaviours that have just become active in the scene.</summary>
        internal static void Enable(GameObject gameObject)
        {
            foreach (GameObject g in Tree(gameObject).Where(g => g.activeInHierarchy && scene.Contains(g)))
            {
                g.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, "OnEnable"));
            }
        }

        /// <summary>
        /// A message to every component of the object and to the object itself, as a tap sends it; a
        /// text argument is read as the parameter's type, or for a Collider as the named object's.
        /// </summary>
        public static bool Send(GameObject gameObject, string method, params string[] args)
        {
            bool taken = false;
            foreach (object target in gameObject.components.Cast<object>().Append(gameObject).ToList())
            {
                MethodInfo info = target.GetType().GetMethods(Members).FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                if (info != null)
                {
                    taken = true;
                    Call(target, info, info.GetParameters().Select((p, i) => p.ParameterType == typeof(Collider)
                        ? GameObject.Find(args[i]).GetComponent<Collider>() : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
                }
            }
            return taken;
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, Members, Type.EmptyTypes);
            if (info != null)
            {
                Call(behaviour, info);
            }
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on; a Start that yields runs as a coroutine.</summary>
        private static void Call(object target, MethodInfo method, params object[] args)
        {
            try
            {
                if (method.Invoke(target, args) is IEnumerator routine && target is MonoBehaviour behaviour)
                {
                    StartCoroutine(behaviour, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
