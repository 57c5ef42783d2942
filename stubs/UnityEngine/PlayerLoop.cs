// Stand-in for the game engine (Unity): the player loop. The host (the example or a test) builds a scene
// with LoadScene and drives it with Frame; time is simulated at 1/60 s a frame, physics at 0.02 s steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.PlayerLoop
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        private static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<Component> Components = new List<Component>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<Object> DestroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<Type, Array> LiveCache = new Dictionary<Type, Array>();
        private static bool _loading;

        /// <summary>Raised once a frame after Update and the coroutines (the tween library runs here).</summary>
        internal static event Action Updated = () => { };

        /// <summary>Raised when a scene is unloaded.</summary>
        internal static event Action SceneUnloaded = () => { };

        /// <summary>
        /// Unloads the current scene (all but the objects kept with DontDestroyOnLoad), lets the host create
        /// the new scene's objects, then runs Awake and OnEnable for them in creation order. Start follows in
        /// the first frame.
        /// </summary>
        public static void LoadScene(Action build)
        {
            ProcessDestroyQueue();
            foreach (var go in Objects.Where(o => o.transform.parent == null && !o.dontDestroyOnLoad).ToArray())
            {
                DestroyNow(go);
            }
            Clean();
            SceneUnloaded();
            // Held buttons, keys and touches are cleared on every load, unlike Unity, where input
            // state carries over a scene change.
            Input.ResetState();
            _loading = true;
            try
            {
                build();
            }
            finally
            {
                _loading = false;
            }
            foreach (var go in Objects.ToArray())
            {
                foreach (var behaviour in go.components.OfType<Behaviour>().ToArray()) RefreshBehaviour(behaviour);
            }
        }

        /// <summary>One frame: Start, fixed steps with physics, Update, coroutines, tweens, LateUpdate, OnGUI, destroys.</summary>
        public static void Frame()
        {
            Input.NextFrame();
            Time.BeginFrame();
            foreach (var behaviour in Live<Behaviour>())
            {
                if (behaviour.enableCalled && !behaviour.started && !behaviour.destroyed)
                {
                    behaviour.started = true;
                    Invoke(behaviour, "Start", null);
                }
            }
            while (Time.NextFixedStep())
            {
                CallAll("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
            }
            Time.EndFixedSteps();
            CallAll("Update");
            RunCoroutines();
            Updated();
            CallAll("LateUpdate");
            CallAll("OnGUI");
            GUI.EndFrame();
            ProcessDestroyQueue();
        }

        public static void RunSeconds(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        internal static T[] Live<T>() where T : Component
        {
            if (!LiveCache.TryGetValue(typeof(T), out var cached))
            {
                cached = Components.OfType<T>().ToArray();
                LiveCache[typeof(T)] = cached;
            }
            return (T[])cached;
        }

        internal static IEnumerable<GameObject> SceneObjects() => Objects.Where(o => !o.destroyed).ToArray();

        internal static void Register(GameObject go)
        {
            Objects.Add(go);
            Components.Add(go.transform);
            LiveCache.Clear();
        }

        internal static void ComponentAdded(Component component)
        {
            if (component.gameObject.isAsset) return;
            Components.Add(component);
            LiveCache.Clear();
            if (component is Behaviour behaviour) RefreshBehaviour(behaviour);
        }

        /// <summary>Takes a hierarchy out of the scene (a prefab) or puts it in.</summary>
        internal static void MarkAsset(GameObject go, bool asset)
        {
            go.isAsset = asset;
            if (asset)
            {
                Objects.Remove(go);
                Components.RemoveAll(c => c.gameObject == go);
            }
            else if (!Objects.Contains(go))
            {
                Objects.Add(go);
                Components.AddRange(go.components);
            }
            LiveCache.Clear();
            foreach (var child in go.transform.children.ToArray()) MarkAsset(child.gameObject, asset);
        }

        internal static void RefreshActivation(GameObject go)
        {
            if (_loading || go.isAsset || go.destroyed) return;
            foreach (var behaviour in go.components.OfType<Behaviour>().ToArray()) RefreshBehaviour(behaviour);
            foreach (var child in go.transform.children.ToArray()) RefreshActivation(child.gameObject);
        }

        /// <summary>Awake once the object is first active, then OnEnable/OnDisable as active and enabled change.</summary>
        internal static void RefreshBehaviour(Behaviour behaviour)
        {
            var go = behaviour.gameObject;
            if (_loading || behaviour.destroyed || go.isAsset) return;
            if (!behaviour.awoken && go.activeInHierarchy)
            {
                behaviour.awoken = true;
                Invoke(behaviour, "Awake", null);
            }
            bool shouldEnable = behaviour.awoken && behaviour.enabled && go.activeInHierarchy && !behaviour.destroyed;
            if (shouldEnable && !behaviour.enableCalled)
            {
                behaviour.enableCalled = true;
                Invoke(behaviour, "OnEnable", null);
            }
            else if (!shouldEnable && behaviour.enableCalled)
            {
                behaviour.enableCalled = false;
                Invoke(behaviour, "OnDisable", null);
            }
            if (!go.activeInHierarchy && behaviour is MonoBehaviour mono) StopCoroutines(mono);
        }

        private static void CallAll(string method)
        {
            foreach (var behaviour in Live<Behaviour>())
            {
                if (behaviour.started && behaviour.enableCalled && !behaviour.destroyed) Invoke(behaviour, method, null);
            }
        }

        /// <summary>Calls the method of that name, of any access, on each script of an active object.</summary>
        internal static bool Send(GameObject go, string method, object argument)
        {
            if (!go.activeInHierarchy) return false;
            bool received = false;
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToArray())
            {
                received |= Invoke(behaviour, method, argument);
            }
            return received;
        }

        private static bool Invoke(Component target, string method, object argument)
        {
            var info = FindMethod(target.GetType(), method);
            if (info == null) return false;
            try
            {
                // The return value is dropped, so a Start or message method written as an
                // IEnumerator never runs its body, while Unity starts such a method as a
                // coroutine.
                info.Invoke(target, info.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            if (Methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (found != null) break;
            }
            Methods[(type, name)] = found;
            return found;
        }

        internal static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original.CloneAsset();

            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            if (source.transform.parent != null)
            {
                clone.transform.localPosition = source.transform.position;
                clone.transform.localRotation = source.transform.rotation;
                clone.transform.localScale = source.transform.lossyScale;
            }
            foreach (var pair in map)
            {
                if (pair.Key is Component component) CopyFields(component, (Component)pair.Value, map);
            }
            if (parent != null)
            {
                clone.transform.SetParent(parent, instantiateInWorldSpace);
            }
            else
            {
                MarkAsset(clone, false);
                RefreshActivation(clone);
            }
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform)
            {
                tag = source.tag,
                layer = source.layer,
                activeSelfValue = source.activeSelfValue,
                isAsset = true
            };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.CopyFrom(source.transform);
            foreach (var component in source.components.Skip(1).Where(c => !c.destroyed))
            {
                var copy = (Component)Activator.CreateInstance(component.GetType(), true);
                go.Attach(copy);
                map[component] = copy;
            }
            foreach (var child in source.transform.children)
            {
                CloneTree(child.gameObject, map).transform.LinkParent(go.transform);
            }
            return go;
        }

        /// <summary>Copies public and [SerializeField] fields; references into the cloned hierarchy point at the copies.</summary>
        private static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (var type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                    if (!serialized || field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
                    // Values other than scene objects and lists go through MapValue unchanged. A
                    // field holding a plain class instance therefore shares that one instance
                    // between original and clone, where Unity gives the clone its own copy of a
                    // serializable class. Public fields of types Unity does not serialize, such as
                    // a Dictionary, are copied here too, while Unity leaves them at their initial
                    // value.
                    field.SetValue(target, MapValue(field.GetValue(source), map));
                }
            }
        }

        private static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object reference) return !ReferenceEquals(reference, null) && map.TryGetValue(reference, out var copy) ? copy : value;
            if (!(value is IList list)) return value;
            IList result = value is Array array
                ? Array.CreateInstance(array.GetType().GetElementType(), array.Length)
                : (IList)Activator.CreateInstance(value.GetType());
            for (int i = 0; i < list.Count; i++)
            {
                if (result.IsFixedSize) result[i] = MapValue(list[i], map);
                else result.Add(MapValue(list[i], map));
            }
            return result;
        }

        /// <summary>Destroy takes effect at the end of the frame.</summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject || obj is Component)
            {
                if (!DestroyQueue.Contains(obj)) DestroyQueue.Add(obj);
                if (obj is GameObject go) go.pendingDestroy = true;
            }
            else
            {
                // Objects other than GameObjects and components count as destroyed at once,
                // whereas Unity delays every Destroy until after the current Update loop.
                obj.destroyed = true;
            }
        }

        private static void ProcessDestroyQueue()
        {
            while (DestroyQueue.Count > 0)
            {
                var batch = DestroyQueue.ToArray();
                DestroyQueue.Clear();
                foreach (var obj in batch)
                {
                    if (obj is GameObject go) DestroyNow(go);
                    else DestroyComponent((Component)obj);
                }
            }
            Clean();
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            var tree = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray();
            foreach (var node in tree)
            {
                foreach (var behaviour in node.components.OfType<Behaviour>().Where(b => b.enableCalled).ToArray())
                {
                    behaviour.enableCalled = false;
                    Invoke(behaviour, "OnDisable", null);
                }
            }
            foreach (var node in tree)
            {
                foreach (var behaviour in node.components.OfType<Behaviour>().Where(b => b.awoken).ToArray()) Invoke(behaviour, "OnDestroy", null);
            }
            foreach (var node in tree)
            {
                node.destroyed = true;
                foreach (var component in node.components) component.destroyed = true;
            }
            go.transform.parent?.children.Remove(go.transform);
            LiveCache.Clear();
        }

        private static void DestroyComponent(Component component)
        {
            if (component.destroyed) return;
            if (component is Behaviour behaviour)
            {
                if (behaviour.enableCalled) Invoke(behaviour, "OnDisable", null);
                if (behaviour.awoken) Invoke(behaviour, "OnDestroy", null);
            }
            component.destroyed = true;
            component.gameObject.components.Remove(component);
            LiveCache.Clear();
        }

        private static void Clean()
        {
            Objects.RemoveAll(o => o.destroyed);
            Components.RemoveAll(c => c.destroyed);
            Coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            LiveCache.Clear();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            Coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var coroutine in Coroutines.Where(c => c.owner == owner)) coroutine.done = true;
        }

        private static void RunCoroutines()
        {
            foreach (var coroutine in Coroutines.ToArray())
            {
                if (coroutine.done) continue;
                // Any value not matched here, a yielded Coroutine included, resumes on the next
                // frame's pass, while Unity waits for a yielded Coroutine to finish.
                bool ready = coroutine.waitingFor switch
                {
                    WaitForSeconds _ => Time.time >= coroutine.resumeAt,
                    CustomYieldInstruction instruction => !instruction.keepWaiting,
                    _ => true
                };
                if (ready) Step(coroutine);
            }
            Coroutines.RemoveAll(c => c.done);
        }

        private static void Step(Coroutine coroutine)
        {
            try
            {
                coroutine.done = !coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                coroutine.done = true;
            }
            if (coroutine.done) return;
            coroutine.waitingFor = coroutine.routine.Current;
            if (coroutine.waitingFor is WaitForSeconds wait) coroutine.resumeAt = Time.time + wait.seconds;
        }
    }
}
