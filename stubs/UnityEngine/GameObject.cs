// Stand-in for Unity's UnityEngine.GameObject (not the real engine): components, activation, lookups by Unity's rules.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, keepOnLoad, isAsset;
        readonly Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform { go = this };
            components.Add(tr);
            Player.Register(this);
        }

        public Transform transform => tr;
        /// <summary>
        /// Any int is kept here; Unity accepts only layers 0 to 31 and reports an error for any
        /// other value.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => !destroyed && activeSelfFlag && (tr.parent is null || tr.parent.go.activeInHierarchy);
        public void SetActive(bool value) => Player.SetActive(this, value);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType) => Player.AddComponent(this, componentType);

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (var g in Player.Subtree(this, includeInactive))
                foreach (var c in g.components) if (c is T t) return t;
            return default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            foreach (var g in Player.Subtree(this, includeInactive))
                foreach (var c in g.components) if (c is T t) r.Add(t);
            return r.ToArray();
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/', 2);
            foreach (var g in Player.SceneObjects())
            {
                if (g.name != parts[0] || !g.activeInHierarchy) continue;
                if (parts.Length == 1) return g;
                if (g.tr.parent is null && g.tr.Find(parts[1]) is Transform t && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }
    }
}
