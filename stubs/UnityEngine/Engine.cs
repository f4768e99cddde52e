// Stand-in for the engine's player loop, which the real engine runs for the scripts: the scene's
// object list, scene-load wake order, the frame (Start, triggers, Update, coroutines, LateUpdate,
// end-of-frame Destroy), messages by name, coroutines, and Instantiate's copy of a hierarchy.
// The host drives it: Reset, ToAsset (a prefab), FinishLoading, Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> s_Scene = new List<GameObject>();
        static readonly List<Object> s_ToDestroy = new List<Object>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static HashSet<long> s_Touching = new HashSet<long>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static bool s_Loading = true;

        internal static List<GameObject> SceneObjects() { return s_Scene; }

        internal static void Register(GameObject go) { s_Scene.Add(go); }

        /// <summary>Empties the scene and the clock; what is built next is a new scene being loaded.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Scene.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            s_Scene.Clear();
            s_ToDestroy.Clear();
            s_Coroutines.Clear();
            s_Touching.Clear();
            Time.Reset();
            Application.quitRequested = false;
            s_Loading = true;
        }

        /// <summary>Makes a hierarchy a prefab: an asset outside the scene that gets no messages.</summary>
        public static void ToAsset(GameObject root)
        {
            root.isAsset = true;
            s_Scene.Remove(root);
            foreach (Transform child in root.transform.children) ToAsset(child.gameObject);
        }

        /// <summary>Wakes the loaded scene: every Awake, then every OnEnable, in creation order.</summary>
        public static void FinishLoading()
        {
            s_Loading = false;
            Wake(Behaviours());
        }

        /// <summary>Runs one frame of dt seconds (scaled by Time.timeScale).</summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            // Behaviours made during a Start get theirs in the same pass, before any Update. The
            // last pass's list serves Update and LateUpdate: what is made after it is not started.
            List<MonoBehaviour> behaviours;
            bool started;
            do
            {
                started = false;
                behaviours = Behaviours();
                foreach (MonoBehaviour mb in behaviours)
                {
                    if (mb.live && !mb.started)
                    {
                        mb.started = started = true;
                        Call(mb, "Start", null, false);
                    }
                }
            } while (started);
            // Overlaps are checked once per frame here, not at Unity's fixed physics timestep, so
            // how often they are tested follows the frame rate.
            Triggers();
            foreach (MonoBehaviour mb in behaviours)
                if (mb.live && mb.started) Call(mb, "Update", null, false);
            RunCoroutines();
            foreach (MonoBehaviour mb in behaviours)
                if (mb.live && mb.started) Call(mb, "LateUpdate", null, false);
            foreach (Object o in s_ToDestroy.ToArray())
            {
                if (o is GameObject go) DestroyNow(go);
                else if (o is Component c) DestroyComponent(c);
            }
            s_ToDestroy.Clear();
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in s_Scene)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static void Wake(List<MonoBehaviour> behaviours)
        {
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.gameObject.activeSelf && !mb.awoken && !mb.destroyed)
                {
                    mb.awoken = true;
                    Call(mb, "Awake", null, false);
                }
            }
            foreach (MonoBehaviour mb in behaviours) Refresh(mb);
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb) Refresh(mb);
        }

        /// <summary>Awakes a behaviour whose object became active, and sends OnEnable/OnDisable when
        /// its enabled-and-active state changed.</summary>
        internal static void Refresh(MonoBehaviour mb)
        {
            GameObject go = mb.gameObject;
            if (s_Loading || go.isAsset) return;
            if (go.activeSelf && !mb.destroyed && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null, false);
            }
            bool want = go.activeSelf && mb.m_Enabled && mb.awoken && !mb.destroyed;
            if (want == mb.live) return;
            mb.live = want;
            Call(mb, want ? "OnEnable" : "OnDisable", null, false);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelf == value) return;
            go.activeSelf = value;
            if (!value) StopCoroutines(go);
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) Refresh(mb);
        }

        internal static void SendMessage(GameObject go, string method, object value, bool hasValue)
        {
            // Unlike Unity, where SendMessage also reaches disabled scripts on an active object
            // and by default logs an error when no script has the method, this stub calls only
            // live behaviours and stays silent when none answers.
            if (!go.activeSelf) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.live) Call(mb, method, value, hasValue);
        }

        static object Call(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                object arg = hasValue ? value : null;
                Type want = ps[0].ParameterType;
                if (arg != null && !want.IsInstanceOfType(arg) && arg is IConvertible)
                    arg = Convert.ChangeType(arg, want);
                args = new object[] { arg };
            }
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                // As in the engine, an exception in a script is logged and the frame goes on.
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length > 0))
                        found = m;
            s_Methods[(type, name)] = found;
            return found;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (true)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.frame = Time.frameCount + 1;
                co.until = yielded is WaitForSeconds wait ? Time.now + wait.seconds : 0;
                co.waitFor = yielded as Coroutine;
                return;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeSelf) { co.done = true; continue; }
                if (Time.frameCount < co.frame || Time.now < co.until - 1e-6) continue;
                if (co.waitFor != null && !co.waitFor.done) continue;
                Advance(co);
            }
            s_Coroutines.RemoveAll(c => c.done);
        }

        static void StopCoroutines(GameObject go)
        {
            foreach (Coroutine co in s_Coroutines)
                if (co.owner.gameObject == go) co.done = true;
        }

        // ---- destroy ----

        internal static void DestroyLater(Object obj)
        {
            if (obj && !s_ToDestroy.Contains(obj)) s_ToDestroy.Add(obj);
        }

        static void DestroyNow(GameObject go)
        {
            // A live behaviour gets OnDisable through Refresh but never OnDestroy, which Unity
            // sends to each destroyed script.
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            StopCoroutines(go);
            go.transform.DetachFromParent();
            go.destroyed = true;
            s_Scene.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            c.destroyed = true;
            if (c is MonoBehaviour mb) Refresh(mb);
            if (!(c is Transform)) c.gameObject.components.Remove(c);
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> sources = new List<Component>();
            GameObject copy = Clone(source, map, sources);
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            copy.name = source.name + "(Clone)";
            List<MonoBehaviour> woken = new List<MonoBehaviour>();
            foreach (Component src in sources)
            {
                Component dst = (Component)map[src];
                CopyFields(src, dst, src.GetType(), map);
                if (dst is MonoBehaviour mb) woken.Add(mb);
            }
            if (!s_Loading) Wake(woken);
            return map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.activeSelf = source.activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component dst = (Component)Activator.CreateInstance(c.GetType());
                dst.gameObject = go;
                if (c is Behaviour b) ((Behaviour)dst).m_Enabled = b.m_Enabled;
                go.components.Add(dst);
                map[c] = dst;
                sources.Add(c);
            }
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, map, sources).transform.AttachLocal(go.transform);
            return go;
        }

        /// <summary>Copies the serialized fields (public or [SerializeField], not [NonSerialized]),
        /// pointing references into the copied hierarchy at the copies.</summary>
        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    if (TryCopy(f.GetValue(src), map, out object value)) f.SetValue(dst, value);
                }
            }
        }

        static bool TryCopy(object value, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            if (value == null || value is string || value.GetType().IsValueType) return true;
            if (value is Object uo)
            {
                if (map.TryGetValue(uo, out Object mapped)) result = mapped;
                return true;
            }
            Type vt = value.GetType();
            if (vt.IsArray)
            {
                Array source = (Array)value;
                Array array = Array.CreateInstance(vt.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                    if (TryCopy(source.GetValue(i), map, out object item)) array.SetValue(item, i);
                result = array;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(vt);
                foreach (object element in (IList)value)
                    if (TryCopy(element, map, out object item)) list.Add(item);
                result = list;
                return true;
            }
            if (!(value is Delegate) && vt.IsDefined(typeof(SerializableAttribute), false) && !(vt.Namespace ?? "").StartsWith("System"))
            {
                result = Activator.CreateInstance(vt, true);
                CopyFields(value, result, vt, map);
                return true;
            }
            return false;
        }

        // ---- triggers ----

        struct Box
        {
            public BoxCollider collider;
            public Vector3 min, max;
            public bool body;
        }

        /// <summary>OnTriggerEnter to both objects when a collider of an object with a Rigidbody
        /// starts overlapping another collider.</summary>
        static void Triggers()
        {
            // Unlike Unity, where a pair only triggers when one collider is marked as a trigger,
            // every enabled BoxCollider counts here. Other collider shapes are never tested. A
            // rotated box is tested as the axis-aligned box around its corners, so it reaches
            // further than it would in Unity.
            List<Box> boxes = new List<Box>();
            foreach (GameObject go in s_Scene)
            {
                if (!go.activeSelf) continue;
                bool body = go.GetComponent<Rigidbody>() != null;
                foreach (Component c in go.components)
                {
                    if (!(c is BoxCollider bc) || !bc.enabled) continue;
                    Box box = new Box { collider = bc, body = body };
                    WorldBounds(bc, out box.min, out box.max);
                    boxes.Add(box);
                }
            }
            HashSet<long> touching = new HashSet<long>();
            List<(Collider, Collider)> enters = new List<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                if (!boxes[i].body) continue;
                for (int j = 0; j < boxes.Count; j++)
                {
                    Box a = boxes[i], b = boxes[j];
                    if (i == j || (b.body && j < i) || a.collider.gameObject == b.collider.gameObject) continue;
                    if (a.min.x >= b.max.x || a.max.x <= b.min.x || a.min.y >= b.max.y || a.max.y <= b.min.y
                        || a.min.z >= b.max.z || a.max.z <= b.min.z) continue;
                    long key = ((long)Math.Min(a.collider.id, b.collider.id) << 32) | (uint)Math.Max(a.collider.id, b.collider.id);
                    touching.Add(key);
                    if (!s_Touching.Contains(key)) enters.Add((a.collider, b.collider));
                }
            }
            // Only entering is reported: Unity also sends OnTriggerStay while a pair overlaps and
            // OnTriggerExit when it parts, and this stub sends neither.
            s_Touching = touching;
            foreach ((Collider a, Collider b) in enters)
            {
                // Unity sends trigger messages to disabled scripts as well, while SendMessage here
                // skips them.
                SendMessage(a.gameObject, "OnTriggerEnter", b, true);
                SendMessage(b.gameObject, "OnTriggerEnter", a, true);
            }
        }

        static void WorldBounds(BoxCollider c, out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int corner = 0; corner < 8; corner++)
            {
                Vector3 local = c.center + Vector3.Scale(c.size * 0.5f,
                    new Vector3((corner & 1) == 0 ? -1 : 1, (corner & 2) == 0 ? -1 : 1, (corner & 4) == 0 ? -1 : 1));
                Vector3 p = c.transform.TransformPoint(local);
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
        }
    }
}
