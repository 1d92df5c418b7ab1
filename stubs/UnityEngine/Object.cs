// Stand-in for Unity's UnityEngine.Object, ScriptableObject and the serialization attributes (not the real engine): identity, fake null, Destroy, Instantiate.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int id = System.Threading.Interlocked.Increment(ref nextId);
        string objName = "";
        internal bool destroyed;

        public virtual string name { get => objName; set => objName = value; }
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => id;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        public static void Destroy(Object obj) { if (obj != null) Player.MarkDestroy(obj); }
        public static void DestroyImmediate(Object obj) { if (obj != null) Player.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go is null && target is Component c) go = c.gameObject;
            // A child target keeps its hierarchy's root here, while Unity applies
            // DontDestroyOnLoad only to root objects and warns for a child.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }
        public static T Instantiate<T>(T original) where T : Object => (T)Player.Clone(original);
        // Unity's: components of T on active scene objects (stand-ins use it to find colliders etc.).
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are gathered, so T = GameObject gives an empty array here, while
            // Unity returns active GameObjects.
            var r = new List<T>();
            foreach (var go in Player.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (var c in go.components) if (c is T t) r.Add(t);
            return r.ToArray();
        }

        internal Object ShallowCopy()
        {
            var c = (Object)MemberwiseClone();
            c.id = System.Threading.Interlocked.Increment(ref nextId);
            c.name = name + "(Clone)";
            return c;
        }
    }

    public class ScriptableObject : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
