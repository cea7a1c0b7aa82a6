// Stand-in for the game engine's player loop: the scene tree, the messages it sends to scripts
// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy) in the engine's order, coroutines,
// Invoke, deferred Destroy and the 2D bodies' motion, one fixed step a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        /// <summary>
        /// Every frame advances the clock by exactly this step, so time depends only on the frame
        /// count, unlike Unity, where a frame's time follows the real time it took.
        /// </summary>
        internal const float Step = 0.02f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static double time;
        internal static int frame;

        internal sealed class Pending
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly double at;
            internal Pending(MonoBehaviour owner, string method, double at) { this.owner = owner; this.method = method; this.at = at; }
        }

        internal static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
            {
                foreach (GameObject g in Subtree(child.gameObject)) yield return g;
            }
        }

        internal static List<GameObject> All() { return roots.ToList().SelectMany(Subtree).ToList(); }

        // Runs a change to the tree and sends Awake/OnEnable or OnDisable to every object whose
        // activity in the hierarchy it changed.
        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            List<GameObject> tree = Subtree(go).ToList();
            List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                bool now = tree[i].activeInHierarchy;
                if (now && !before[i]) Activate(tree[i]);
                else if (!now && before[i]) Deactivate(tree[i]);
            }
        }

        internal static void Activate(GameObject go)
        {
            go.awoken = true;
            foreach (Component c in go.components.ToList())
            {
                if (!go.activeInHierarchy) return;
                Awaken(c);
            }
        }

        internal static void Awaken(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                c.go.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !b.enableCalled && c.go.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            b.enableCalled = true;
            Call(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            b.enableCalled = false;
            Call(b, "OnDisable");
        }

        private static void Deactivate(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
            {
                if (b.enableCalled) Disable(b);
            }
            StopCoroutines(c => c.owner.go == go);
        }

        internal static void Destroy(Object obj, bool immediate)
        {
            if (obj is null || obj.destroyed) return;
            if (!immediate)
            {
                if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    foreach (GameObject g in Subtree(go)) Deactivate(g);
                }
                List<GameObject> tree = Subtree(go).ToList();
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToList())
                    {
                        if (c.awoken) Call(c, "OnDestroy");
                        c.destroyed = true;
                    }
                }
                go.transform.Attach(null);
                roots.Remove(go);
                foreach (GameObject g in tree) g.destroyed = true;
                StopCoroutines(c => c.owner.destroyed);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.enableCalled) Disable(b);
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
                StopCoroutines(co => co.owner == c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        // Finds a message on the most derived class that declares it, private ones in base classes too.
        internal static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
                if (found != null) break;
            }
            methods[(type, name, args)] = found;
            return found;
        }

        internal static bool Call(Component c, string name, params object[] args)
        {
            MethodInfo m = Find(c.GetType(), name, args.Length);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(c, args);
                // Any message that returns an IEnumerator is started as a coroutine here, Awake
                // included, which Unity does not run as a coroutine.
                if (result is IEnumerator routine && c is MonoBehaviour mb && c.go.activeInHierarchy) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Report(e);
            }
            return true;
        }

        internal static void Report(Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message + (Environment.GetEnvironmentVariable("HOST_TRACE") != null ? e.StackTrace : ""));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(which).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        private static void Advance(Coroutine co)
        {
            co.frame = frame;
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more || co.done)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            object current = co.routine.Current;
            if (current is IEnumerator nested && !(current is CustomYieldInstruction)) current = StartCoroutine(co.owner, nested);
            if (current is WaitForSeconds w) co.resumeAt = time + w.seconds - 1e-6;
            co.waiting = current;
        }

        private static bool Ready(Coroutine co)
        {
            switch (co.waiting)
            {
                case WaitForSeconds _: return time >= co.resumeAt;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case AsyncOperation a: return a.isDone;
                case Coroutine inner: return inner.done;
                default: return true;
            }
        }

        private static IEnumerable<Behaviour> Live()
        {
            return All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
        }

        // One frame: Start for the new scripts, Update, the bodies' motion, coroutines, Invoke, then
        // the deferred destroys and a pending scene load.
        internal static void Frame()
        {
            frame++;
            time += Step;
            // No FixedUpdate or LateUpdate is sent in this stub, unlike Unity, which sends both to
            // enabled scripts each frame.
            foreach (Behaviour b in Live())
            {
                if (!b.started && b.enabled && b.go.activeInHierarchy && !b.destroyed)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (Behaviour b in Live())
            {
                if (b.started && b.enabled && b.go.activeInHierarchy && !b.destroyed) Call(b, "Update");
            }
            // Bodies only move by their velocity, after Update; gravity, drag and collisions are
            // not simulated, while Unity runs its physics step before Update.
            foreach (Rigidbody2D body in All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
            {
                body.transform.position += (Vector3)(body.velocity * Step);
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.done && co.frame < frame && Ready(co)) Advance(co);
            }
            foreach (Pending p in invokes.Where(p => p.at <= time + 1e-6).ToList())
            {
                invokes.Remove(p);
                if (p.owner) Call(p.owner, p.method);
            }
            EndOfFrame();
        }

        internal static void EndOfFrame()
        {
            while (toDestroy.Count > 0)
            {
                Object o = toDestroy[0];
                toDestroy.RemoveAt(0);
                Destroy(o, true);
            }
            SceneManagement.SceneManager.LoadPending();
            Input.Clear();
        }

        internal static void Clear()
        {
            foreach (GameObject go in roots.ToList()) Destroy(go, true);
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            toDestroy.Clear();
        }
    }

    internal static class Cloner
    {
        // Deep copy of an object and its children; every reference that points inside the copied
        // tree is pointed at the copy.
        internal static Object Clone(Object original, Transform parent, bool keepLocal, Vector3? pos, Quaternion? rot)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<object, object> pair in map.ToList())
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, c.GetType());
            }
            copy.name = source.name + "(Clone)";
            // Each clone also prints a line, which Unity's Instantiate does not.
            Host.Print("+ " + copy.name);
            if (parent is null) Engine.roots.Add(copy);
            else copy.transform.Attach(parent);
            if (!keepLocal)
            {
                copy.transform.position = pos ?? source.transform.position;
                copy.transform.rotation = rot ?? source.transform.rotation;
            }
            foreach (GameObject g in Engine.Subtree(copy).ToList())
            {
                if (g.activeInHierarchy) Engine.Activate(g);
            }
            return (Object)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform);
            copy.tag = source.tag;
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPos = source.transform.localPos;
            copy.transform.localRot = source.transform.localRot;
            copy.transform.scale = source.transform.scale;
            if (source.transform is RectTransform r) ((RectTransform)copy.transform).rect = r.rect;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = copy;
                if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map, Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field that is neither readonly nor marked NonSerialized is
                    // copied, including private fields without SerializeField and delegates;
                    // Unity's Instantiate copies only what it serializes, so such fields start
                    // from their initial values in a Unity copy.
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        private static object CopyClosure(object closure, Dictionary<object, object> map)
        {
            if (map.TryGetValue(closure, out object done)) return done;
            object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(closure.GetType());
            map[closure] = copy;
            CopyFields(closure, copy, map, closure.GetType());
            return copy;
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Object) return value;
            Type type = value.GetType();
            if (value is Delegate d)
            {
                // A listener on an object of the tree, or a closure over one, is pointed at the copy.
                object target = d.Target is Object || d.Target == null || !d.Target.GetType().IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute))
                    ? d.Target : CopyClosure(d.Target, map);
                return target != null && map.TryGetValue(d.Target, out object t) ? Delegate.CreateDelegate(d.GetType(), t, d.Method) : d;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (type.IsValueType && type.Namespace == "UnityEngine") return value;
            if (type.IsValueType || value is Events.UnityEventBase || type.IsSerializable && type.Namespace?.StartsWith("System") != true)
            {
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                CopyFields(value, copy, map, type);
                return copy;
            }
            return value;
        }
    }
}
