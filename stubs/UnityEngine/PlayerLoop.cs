// Stand-in for the Unity engine (UnityEngine): MonoBehaviour with its coroutines and invokes, and the
// player loop that keeps the scene, delivers messages by name, steps frames, clones and destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, onEnabled, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(PlayerLoop.Call(this, methodName, null) as IEnumerator, methodName); }
        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { routine = routine, owner = this, methodName = methodName };
            PlayerLoop.coroutines.Add(c);
            PlayerLoop.Step(c);
            return c;
        }
        public void StopCoroutine(string methodName) { PlayerLoop.StopCoroutines(c => c.owner == this && c.methodName == methodName); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, methodName = methodName, due = PlayerLoop.now + time, rate = repeatRate });
        }
        public void CancelInvoke(string methodName) { PlayerLoop.invokes.RemoveAll(i => i.owner == this && i.methodName == methodName); }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string methodName;
        internal bool done;
        internal int frame;
        internal double until;
        internal Coroutine waitFor;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    internal static class PlayerLoop
    {
        internal class Invocation { public MonoBehaviour owner; public string methodName; public double due; public float rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        internal static double now;
        internal static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls the method of that name, private ones included; exceptions are logged as Unity does.</summary>
        internal static object Call(MonoBehaviour target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        /// <summary>A message; one written as a coroutine is started as one.</summary>
        internal static void Send(MonoBehaviour target, string name, object arg = null)
        {
            if (Call(target, name, arg) is IEnumerator routine) target.StartCoroutine(routine);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.go.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            EnabledChanged(mb);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            bool on = mb.awoken && !mb.destroyed && mb.enabled && mb.go.activeInHierarchy;
            if (on == mb.onEnabled) return;
            mb.onEnabled = on;
            Send(mb, on ? "OnEnable" : "OnDisable");
        }

        internal static void ActiveChanged(GameObject go)
        {
            bool on = go.activeInHierarchy;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (on) Wake(mb);
                else { EnabledChanged(mb); StopCoroutines(c => c.owner == mb); }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject);
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(which)) c.done = true;
        }

        internal static void Step(Coroutine c)
        {
            c.frame = frame;
            c.waitFor = null;
            c.until = 0;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { c.done = true; return; }
            object current = c.routine.Current;
            if (current is WaitForSeconds w) c.until = now + w.seconds;
            else if (current is Coroutine inner) c.waitFor = inner;
            else if (current is IEnumerator nested) c.waitFor = c.owner.StartCoroutine(nested);
        }

        static IEnumerable<MonoBehaviour> Live(List<MonoBehaviour> all)
        {
            return all.Where(mb => !mb.destroyed && mb.enabled && mb.go.activeInHierarchy);
        }

        /// <summary>
        /// No FixedUpdate is ever sent here; Unity also calls FixedUpdate on its own fixed
        /// timestep, alongside these per-frame messages.
        /// </summary>
        internal static void Frame(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            now += Time.deltaTime;
            List<MonoBehaviour> all = objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour mb in Live(all))
                if (!mb.started) { mb.started = true; Send(mb, "Start"); }
            foreach (MonoBehaviour mb in Live(all))
                if (mb.started) Send(mb, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.frame != frame && now >= c.until && (c.waitFor == null || c.waitFor.done)) Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (Invocation i in invokes.ToArray())
            {
                if (now < i.due || !invokes.Contains(i)) continue;
                if (i.rate < 0) invokes.Remove(i); else i.due += i.rate;
                // A method name that matches nothing is skipped silently through Call; Unity logs
                // an error when the target of an Invoke cannot be found.
                Call(i.owner, i.methodName, null);
            }
            foreach (MonoBehaviour mb in Live(all))
                if (mb.started) Send(mb, "LateUpdate");
            GUI.labels.Clear();
            // OnGUI is sent once per frame here; Unity may send it several times in one frame,
            // once for each GUI event, such as layout and repaint.
            foreach (MonoBehaviour mb in Live(all))
                if (mb.started) Send(mb, "OnGUI");
            List<KeyValuePair<Object, double>> due;
            while ((due = pendingDestroy.Where(p => p.Value <= now).ToList()).Count > 0)
            {
                pendingDestroy.RemoveAll(p => p.Value <= now);
                foreach (KeyValuePair<Object, double> p in due) DestroyNow(p.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            // A Transform passed on its own is ignored further down without any message; Unity
            // refuses to destroy a Transform and logs an error.
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) { go.active = false; ActiveChanged(go); }
                // Parent first: its OnDestroy still sees its children, as in Unity.
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) DestroyNow(mb);
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Transform) return;
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    mb.destroyed = true;
                    if (mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
                    if (mb.awoken) Send(mb, "OnDestroy");
                    StopCoroutines(r => r.owner == mb);
                    invokes.RemoveAll(i => i.owner == mb);
                }
                c.go.components.Remove(c);
            }
            obj.destroyed = true;
        }

        /// <summary>Instantiate: clones the hierarchy and its serialized field values, remapping references inside it.</summary>
        internal static T Clone<T>(T original, Transform parent, Pose pose) where T : Object
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is ScriptableObject)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject root = CloneTree(source, map);
            foreach (KeyValuePair<object, object> pair in map.ToArray())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            root.name = source.name + "(Clone)";
            root.active = false;
            if (parent != null) root.transform.SetParent(parent, pose == null);
            if (pose != null) { root.transform.position = pose.position; root.transform.rotation = pose.rotation; }
            // The clone's root is activated even when the original was inactive; Unity keeps the
            // clone of an inactive object inactive, so it gets no Awake or OnEnable.
            root.SetActive(true);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = go;
                if (c is Behaviour b) ((Behaviour)copy).isEnabled = b.isEnabled;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform t = CloneTree(child.gameObject, map).transform;
                t.parentTransform = go.transform;
                go.transform.children.Add(t);
            }
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType(), true))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        /// <summary>What Unity's serializer gives a new object: no null string, array, list or serializable class in its fields.</summary>
        internal static void Deserialize(object obj, int depth = 0)
        {
            foreach (FieldInfo f in SerializedFields(obj.GetType(), false))
            {
                Type t = f.FieldType;
                // Nested objects more than eight levels down are left null here; Unity's
                // serializer allows nesting up to a depth of ten.
                if (f.GetValue(obj) != null || typeof(Object).IsAssignableFrom(t) || depth > 7) continue;
                object value = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t, true);
                if (!(value is string || value is IList)) Deserialize(value, depth + 1);
                f.SetValue(obj, value);
            }
        }

        /// <summary>Serialized fields: public or [SerializeField] ones of serializable types; an engine type's own state too.</summary>
        static IEnumerable<FieldInfo> SerializedFields(Type type, bool engineState)
        {
            for (Type t = type; t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = engineState && t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly
                        && (engine || ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serialized(f.FieldType))))
                        yield return f;
            }
        }

        static bool Serialized(Type t)
        {
            if (t.IsArray) return Serialized(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
            // Any value type passes here, including structs without [Serializable], and arrays of
            // arrays or lists of lists pass through the recursion; Unity serializes only
            // primitives, enums, its own structs and [Serializable] structs, and no nested arrays
            // or lists.
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System"));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (!Serialized(value.GetType())) return value;
            object clone = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, clone, map);
            return clone;
        }
    }
}
