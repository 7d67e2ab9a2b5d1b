// Stand-in for the Unity engine's player loop, not Unity: the objects of the loaded scene, their
// messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, triggers), coroutines, scene loads,
// end-of-frame destroys and Instantiate. Engine and HostInput are the host's handles on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace StandIn
{
    /// <summary>
    /// What the host does in Unity's place: registers scenes, starts the game and runs the frames.
    /// </summary>
    public static class Engine
    {
        public static float FrameStep { get; set; } = 1f / 60f;

        public static bool QuitRequested { get; internal set; }

        public static void Reset() => World.Reset();

        public static void DeclareLayer(int index, string name) => World.layers[index] = name;

        public static void SetScreen(int width, int height, Resolution[] resolutions)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.resolutions = resolutions;
            Screen.currentResolution = new Resolution { width = width, height = height };
        }

        public static void RegisterScene(string name, Action build) => World.scenes[name] = build;

        public static void StartGame(string sceneName)
        {
            World.Activate(sceneName);
            World.DestroyPending();
        }

        public static void Frame() => World.Frame();

        public static void Run(float seconds)
        {
            float end = Time.time + seconds - FrameStep / 2;
            do
            {
                World.Frame();
            }
            while (Time.time < end && !QuitRequested);
        }

        public static GameObject NewAsset(string name, GameObject parent = null)
        {
            GameObject go = new GameObject(name);
            if (parent == null)
            {
                go.assetRoot = true;
            }
            else
            {
                go.transform.SetParent(parent.transform, false);
            }
            return go;
        }

        public static IEnumerable<GameObject> Roots() => World.Roots();

        public static GameObject FindActive(string name) => World.Loaded().FirstOrDefault(go => go.name == name && go.activeInHierarchy);

        /// <summary>
        /// As Unity's EventSystem: the pointer hits an enabled graphic of the target or its active
        /// children, and the event goes to the first object from the target up that handles it.
        /// False when there is nothing to hit.
        /// </summary>
        public static bool PointerClick(GameObject target) => World.SendPointer<IPointerClickHandler>(target, h => h.OnPointerClick(new PointerEventData(EventSystem.current)));

        public static bool PointerEnter(GameObject target) => World.SendPointer<IPointerEnterHandler>(target, h => h.OnPointerEnter(new PointerEventData(EventSystem.current)));

        public static bool PointerExit(GameObject target) => World.SendPointer<IPointerExitHandler>(target, h => h.OnPointerExit(new PointerEventData(EventSystem.current)));
    }

    /// <summary>
    /// The mouse and keyboard as the host sets them; Input reads the frame's state from here.
    /// </summary>
    public static class HostInput
    {
        private static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        private static readonly HashSet<int> pendingButtons = new HashSet<int>();
        private static readonly HashSet<int> heldButtons = new HashSet<int>();
        internal static HashSet<KeyCode> downKeys = new HashSet<KeyCode>();
        internal static HashSet<int> downButtons = new HashSet<int>();
        internal static float frameScroll;

        public static Vector3 MousePosition { get; set; }

        public static float Scroll { get; set; }

        public static void Press(KeyCode key) => pendingKeys.Add(key);

        public static void Hold(KeyCode key) => heldKeys.Add(key);

        public static void Release(KeyCode key) => heldKeys.Remove(key);

        public static void PressMouse(int button) => pendingButtons.Add(button);

        public static void HoldMouse(int button) => heldButtons.Add(button);

        public static void ReleaseMouse(int button) => heldButtons.Remove(button);

        internal static bool KeyHeld(KeyCode key) => downKeys.Contains(key) || heldKeys.Contains(key);

        internal static bool ButtonHeld(int button) => downButtons.Contains(button) || heldButtons.Contains(button);

        internal static void BeginFrame()
        {
            downKeys = new HashSet<KeyCode>(pendingKeys);
            downButtons = new HashSet<int>(pendingButtons);
            pendingKeys.Clear();
            pendingButtons.Clear();
            frameScroll = Scroll;
            Scroll = 0;
        }

        internal static void Reset()
        {
            pendingKeys.Clear();
            heldKeys.Clear();
            pendingButtons.Clear();
            heldButtons.Clear();
            downKeys.Clear();
            downButtons.Clear();
            frameScroll = Scroll = 0;
            MousePosition = Vector3.zero;
        }
    }

    internal static class World
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly string[] layers = new string[32];
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        private static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static bool building;
        private static bool inEndOfFrame;
        internal static int frameCount;
        internal static string activeScene = "";

        static World()
        {
            Reset();
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects.ToList())
            {
                DestroyNow(go);
            }
            objects.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            loads.Clear();
            contacts.Clear();
            scenes.Clear();
            Array.Clear(layers);
            layers[0] = "Default";
            layers[1] = "TransparentFX";
            layers[2] = "Ignore Raycast";
            layers[4] = "Water";
            layers[5] = "UI";
            frameCount = 0;
            activeScene = "";
            Time.time = 0;
            Time.deltaTime = 0;
            HostInput.Reset();
            Screen.fullScreen = true;
            Engine.QuitRequested = false;
        }

        internal static void Register(GameObject go)
        {
            go.asleep = building;
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> Loaded() => objects.Where(go => !go.destroyed && !go.IsAsset).ToList();

        internal static IEnumerable<GameObject> Roots() => Loaded().Where(go => go.transform.parent == null);

        private static IEnumerable<T> Live<T>() where T : Component
        {
            return objects.Where(go => go.IsLive && go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).Where(c => !c.destroyed).ToList();
        }

        // ---- Messages ----

        private static MethodInfo Message(Type type, string name)
        {
            if (!messages.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                messages[(type, name)] = method;
            }
            return method;
        }

        internal static void Send(Component component, string name, object argument = null)
        {
            MethodInfo method = Message(component.GetType(), name);
            if (method == null)
            {
                return;
            }
            try
            {
                // The method's return value is dropped, so a Start written as an IEnumerator never
                // runs any of its body here, unlike Unity, which starts such a Start as a
                // coroutine.
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Wake(Component component)
        {
            if (component is Behaviour behaviour)
            {
                if (behaviour.awake)
                {
                    return;
                }
                behaviour.awake = true;
                Send(component, "Awake");
                if (behaviour.enabled && component.gameObject.activeInHierarchy && !component.destroyed)
                {
                    CallEnable(behaviour);
                }
            }
        }

        internal static void CallEnable(Behaviour behaviour)
        {
            if (!behaviour.onEnableCalled)
            {
                behaviour.onEnableCalled = true;
                Send(behaviour, "OnEnable");
            }
        }

        internal static void CallDisable(Behaviour behaviour)
        {
            if (behaviour.onEnableCalled)
            {
                behaviour.onEnableCalled = false;
                Send(behaviour, "OnDisable");
            }
        }

        /// <summary>
        /// Object by object, parents first: an object's components wake, then its active children.
        /// </summary>
        internal static void WakeHierarchy(GameObject go)
        {
            if (!go.activeSelf || go.destroyed)
            {
                return;
            }
            foreach (Component component in go.components.ToList())
            {
                if (component is Behaviour b && !component.destroyed && go.activeInHierarchy)
                {
                    if (!b.awake)
                    {
                        Wake(b);
                    }
                    else if (b.enabled)
                    {
                        CallEnable(b);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                WakeHierarchy(child.gameObject);
            }
        }

        internal static void DisableHierarchy(GameObject go)
        {
            foreach (Component component in go.components.ToList())
            {
                if (component is Behaviour b)
                {
                    CallDisable(b);
                }
                if (component is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    DisableHierarchy(child.gameObject);
                }
            }
        }

        internal static bool SendPointer<T>(GameObject target, Action<T> send)
        {
            // Only a graphic's enabled flag decides a hit here; Unity's GraphicRaycaster also
            // skips graphics whose raycastTarget is off and needs them under a Canvas that has a
            // raycaster.
            if (!target.GetComponentsInChildren<UnityEngine.UI.Graphic>().Any(g => g.enabled))
            {
                return false;
            }
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                List<T> handlers = t.gameObject.components.Where(c => !c.destroyed && (c as Behaviour)?.enabled != false).OfType<T>().ToList();
                if (handlers.Count > 0)
                {
                    foreach (T handler in handlers)
                    {
                        try
                        {
                            send(handler);
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                    return true;
                }
            }
            return true;
        }

        // ---- Destroy ----

        internal static void DestroyLater(Object obj)
        {
            if (!Object.IsNull(obj) && !pendingDestroy.Contains(obj))
            {
                pendingDestroy.Add(obj);
            }
        }

        internal static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                Object obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (obj is GameObject go)
                {
                    DestroyNow(go);
                }
                else if (obj is Component component && !component.destroyed)
                {
                    DestroyComponent(component);
                    component.gameObject.components.Remove(component);
                }
                else if (!obj.destroyed)
                {
                    obj.destroyed = true;
                }
            }
        }

        /// <summary>
        /// The whole hierarchy gets OnDisable and OnDestroy while it can still be reached, then leaves.
        /// </summary>
        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            List<GameObject> tree = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
            List<Component> components = tree.SelectMany(o => o.components).ToList();
            components.OfType<Behaviour>().ToList().ForEach(CallDisable);
            components.ForEach(c => DestroyComponent(c, false));
            go.transform.parent?.children.Remove(go.transform);
            go.transform.parentTransform = null;
            foreach (GameObject o in tree)
            {
                o.components.ForEach(c => c.destroyed = true);
                o.destroyed = true;
                objects.Remove(o);
            }
        }

        private static void DestroyComponent(Component component, bool markDestroyed = true)
        {
            if (component is Behaviour behaviour)
            {
                CallDisable(behaviour);
                if (behaviour.awake)
                {
                    Send(component, "OnDestroy");
                }
            }
            if (component is MonoBehaviour mb)
            {
                StopCoroutines(mb);
            }
            component.destroyed = markDestroyed;
        }

        // ---- Scenes ----

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation { sceneName = name };
            loads.Add(operation);
            return operation;
        }

        /// <summary>
        /// Progress climbs 0.3 a frame up to 0.9; the scene is activated once that is reached and
        /// activation is allowed.
        /// </summary>
        private static void AdvanceLoads()
        {
            foreach (AsyncOperation operation in loads.ToList())
            {
                operation.steps++;
                operation.progress = operation.steps >= 3 ? 0.9f : operation.steps * 0.3f;
                if (operation.steps >= 3 && operation.allowSceneActivation)
                {
                    loads.Remove(operation);
                    Activate(operation.sceneName);
                    operation.progress = 1f;
                    operation.isDone = true;
                }
            }
        }

        /// <summary>
        /// Unloads every object not kept by DontDestroyOnLoad, builds the scene, then wakes it.
        /// </summary>
        internal static void Activate(string sceneName)
        {
            if (!scenes.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError("Scene '" + sceneName + "' is not registered");
                return;
            }
            foreach (GameObject root in Roots().Where(r => !r.keepOnLoad))
            {
                DestroyNow(root);
            }
            activeScene = sceneName;
            int firstNew = objects.Count;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            List<GameObject> built = objects.Skip(firstNew).ToList();
            foreach (GameObject go in built)
            {
                go.asleep = false;
            }
            foreach (GameObject root in built.Where(go => go.transform.parent == null && !go.IsAsset))
            {
                WakeHierarchy(root);
            }
        }

        // ---- Frames ----

        internal static void Frame()
        {
            frameCount++;
            Time.deltaTime = Engine.FrameStep;
            Time.time += Engine.FrameStep;
            HostInput.BeginFrame();
            Physics.UpdateContacts(contacts);
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
            {
                if (!mb.started && mb.awake && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
            {
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    Send(mb, "Update");
                }
            }
            RunCoroutines(false);
            inEndOfFrame = true;
            RunCoroutines(true);
            inEndOfFrame = false;
            AdvanceLoads();
            DestroyPending();
        }

        internal static void SendTrigger(GameObject go, string message, Collider other)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!mb.destroyed)
                {
                    Send(mb, message, other);
                }
            }
        }

        internal static IEnumerable<Collider> LiveColliders() => Live<Collider>().Where(c => c.enabled);

        // ---- Coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in coroutines.Where(c => c.owner == (object)owner))
            {
                coroutine.stopped = true;
            }
        }

        private static void Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                coroutine.done = true;
                return;
            }
            object wait = coroutine.routine.Current;
            coroutine.waitingOn = wait;
            coroutine.yieldFrame = frameCount;
            coroutine.yieldedAtEndOfFrame = inEndOfFrame;
            if (wait is WaitForSeconds seconds)
            {
                coroutine.resumeTime = Time.time + seconds.seconds;
            }
        }

        private static bool Ready(Coroutine coroutine, bool endOfFrame)
        {
            object wait = coroutine.waitingOn;
            if (wait is WaitForEndOfFrame)
            {
                return endOfFrame && (coroutine.yieldFrame < frameCount || !coroutine.yieldedAtEndOfFrame);
            }
            if (endOfFrame)
            {
                return false;
            }
            return wait switch
            {
                WaitForSeconds _ => Time.time >= coroutine.resumeTime - 1e-5f,
                Coroutine inner => inner.done || inner.stopped,
                AsyncOperation operation => operation.isDone,
                _ => coroutine.yieldFrame < frameCount
            };
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.done && !coroutine.stopped && !coroutine.owner.destroyed && Ready(coroutine, endOfFrame))
                {
                    Step(coroutine);
                }
            }
            coroutines.RemoveAll(c => c.done || c.stopped || c.owner.destroyed);
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Vector3? position = null, Quaternion? rotation = null)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyObjects(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToList())
            {
                Serialization.CopyFields(pair.Key, pair.Value, map);
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            if (!building)
            {
                WakeHierarchy(copy);
            }
            return map[original];
        }

        private static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { layer = source.layer, tag = source.tag };
            map[source] = copy;
            copy.SetActive(source.activeSelf);
            if (source.transform is RectTransform)
            {
                copy.AddComponent<RectTransform>();
            }
            Transform t = copy.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            map[source.transform] = t;
            foreach (Component component in source.components.Skip(1).Where(c => !c.destroyed))
            {
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyObjects(child.gameObject, map);
                childCopy.transform.parentTransform = t;
                t.children.Add(childCopy.transform);
            }
            return copy;
        }
    }
}
