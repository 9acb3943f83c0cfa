// Stand-in for the Unity engine: the world of objects, the messages called by name, and one frame of
// the player loop.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        public const float DeltaTime = 1f / 60f;

        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<GameObject> destroyQueue = new List<GameObject>();
        public static readonly List<Coroutine> coroutines = new List<Coroutine>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string activeScene = "";
        public static string sceneToLoad;

        private static readonly List<GameObject> built = new List<GameObject>();
        private static int building;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Register(GameObject go)
        {
            objects.Add(go);
            if (building > 0)
            {
                go.pending = true;
                built.Add(go);
            }
        }

        /// <summary>
        /// While objects are being built, their Awake and OnEnable wait until the whole set is built.
        /// </summary>
        public static void BeginBuild()
        {
            building++;
        }

        public static void EndBuild()
        {
            if (--building > 0)
            {
                return;
            }
            GameObject[] ready = built.ToArray();
            built.Clear();
            foreach (GameObject go in ready)
            {
                go.pending = false;
            }
            foreach (GameObject go in ready)
            {
                if (!go.destroyed && !go.isAsset && go.activeInHierarchy)
                {
                    foreach (Component component in go.components.ToArray())
                    {
                        Activate(component);
                    }
                }
            }
        }

        public static void MakeAsset(GameObject go)
        {
            go.isAsset = true;
            objects.Remove(go);
            foreach (Transform child in go.transform)
            {
                MakeAsset(child.gameObject);
            }
        }

        public static void Activate(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                Send(component, "Awake", null);
            }
            if (!component.enabledSent && !component.destroyed)
            {
                component.enabledSent = true;
                if (component is Animator animator)
                {
                    animator.OnEnable();
                }
                Send(component, "OnEnable", null);
            }
        }

        private static void Deactivate(Component component)
        {
            if (component.enabledSent)
            {
                component.enabledSent = false;
                Send(component, "OnDisable", null);
            }
            if (component is MonoBehaviour behaviour)
            {
                StopCoroutines(behaviour);
            }
        }

        /// <summary>
        /// Runs the messages of an object whose active state in the hierarchy changed, and of its
        /// children that follow it.
        /// </summary>
        public static void ActiveChanged(GameObject go, bool active)
        {
            if (go.isAsset || go.pending || go.destroyed)
            {
                return;
            }
            foreach (Component component in go.components.ToArray())
            {
                if (active)
                {
                    Activate(component);
                }
                else
                {
                    Deactivate(component);
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    ActiveChanged(child.gameObject, active);
                }
            }
        }

        public static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in coroutines)
            {
                if (coroutine.owner == (object)owner)
                {
                    coroutine.done = true;
                }
            }
        }

        public static int RootIndex(GameObject go)
        {
            int index = 0;
            foreach (GameObject other in objects)
            {
                if (other == go)
                {
                    return index;
                }
                if (other.transform.parent == null)
                {
                    index++;
                }
            }
            return index;
        }

        /// <summary>
        /// Calls a message by name, whatever its access; an exception is printed as Unity's console
        /// does and kept for the host.
        /// </summary>
        public static void Send(Component component, string message, object argument)
        {
            if (!(component is MonoBehaviour))
            {
                return;
            }
            MethodInfo method = Find(component.GetType(), message);
            if (method == null)
            {
                return;
            }
            ParameterInfo[] parameters = method.GetParameters();
            try
            {
                method.Invoke(component, parameters.Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Error(e.InnerException);
            }
        }

        private static MethodInfo Find(Type type, string message)
        {
            if (!methods.TryGetValue((type, message), out MethodInfo found))
            {
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (method.Name == message && method.GetParameters().Length <= 1)
                        {
                            found = method;
                            break;
                        }
                    }
                }
                methods[(type, message)] = found;
            }
            return found;
        }

        public static void Error(Exception e)
        {
            string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
            Error(e.GetType().Name + ": " + e.Message + (where.Length > 0 ? "\n  " + where : ""));
        }

        public static void Error(string message)
        {
            Host.Errors.Add(message);
            Host.Print(message);
        }

        /// <summary>
        /// Behaviours of active objects, in creation order.
        /// </summary>
        private static List<MonoBehaviour> ActiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    foreach (Component component in go.components)
                    {
                        if (component is MonoBehaviour behaviour && behaviour.enabledSent)
                        {
                            list.Add(behaviour);
                        }
                    }
                }
            }
            return list;
        }

        private static bool Live(Component component)
        {
            return !component.destroyed && component.enabledSent && component.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Input, Start of the behaviours not started yet, physics, Update, coroutines, animators,
        /// destroys, then a requested scene load.
        /// </summary>
        public static void Step()
        {
            Time.frameCount++;
            Time.time = Time.frameCount * DeltaTime;
            Time.deltaTime = DeltaTime;
            Input.BeginFrame();
            InputSystem.InputAction.RaisePerformed();

            List<MonoBehaviour> behaviours = ActiveBehaviours();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && Live(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start", null);
                }
            }
            Physics2D.Step();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && Live(behaviour))
                {
                    Send(behaviour, "Update", null);
                }
            }

            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.Ready)
                {
                    coroutine.Advance();
                }
            }
            coroutines.RemoveAll(c => c.done);

            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    Animator animator = go.GetComponent<Animator>();
                    if (animator != null)
                    {
                        animator.Step();
                    }
                }
            }

            DestroyQueued();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadNow(name);
            }
        }

        private static void DestroyQueued()
        {
            while (destroyQueue.Count > 0)
            {
                GameObject[] queued = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (GameObject go in queued)
                {
                    DestroyNow(go);
                }
            }
        }

        private static void DestroyNow(GameObject go)
        {
            Transform parent = go.transform.parent;
            DestroyTree(go);
            if (parent != null && !parent.gameObject.destroyed)
            {
                go.transform.SetParent(null, false);
            }
        }

        private static void DestroyTree(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (Transform child in go.transform)
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component component in go.components.ToArray())
            {
                DestroyComponent(component);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        private static void DestroyComponent(Component component)
        {
            Deactivate(component);
            if (component.awoken)
            {
                Send(component, "OnDestroy", null);
            }
            component.destroyed = true;
        }

        /// <summary>
        /// Every root object that is neither kept nor an asset is destroyed, then the scene's
        /// builder runs and its objects wake.
        /// </summary>
        public static void LoadNow(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Error("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.kept)
                {
                    DestroyNow(go);
                }
            }
            activeScene = name;
            Host.Print("[escena] " + name);
            BeginBuild();
            try
            {
                build();
            }
            finally
            {
                EndBuild();
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component component in go.components)
                {
                    component.destroyed = true;
                }
            }
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            scenes.Clear();
            built.Clear();
            building = 0;
            activeScene = "";
            sceneToLoad = null;
            Time.frameCount = 0;
            Time.time = 0;
            Time.deltaTime = DeltaTime;
        }
    }
}
