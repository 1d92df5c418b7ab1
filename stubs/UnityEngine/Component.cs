// Stand-in for Unity's Component, Behaviour and MonoBehaviour (not the real engine): component access, enabled state, coroutines, Invoke.
using System.Collections;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go is null ? base.name : go.name; set { if (go is null) base.name = value; else go.name = value; } }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true, awoken, enabledSent, started;
        public bool enabled
        {
            get => isEnabled;
            set { if (isEnabled == value) return; BeforeEnabledChange(); isEnabled = value; Player.Refresh(this); }
        }
        // Lets a component bring its clock up to date before enabling or disabling it.
        internal virtual void BeforeEnabledChange() { }
        public bool isActiveAndEnabled => isEnabled && go != null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Player.StopCoroutines(this);
        public void Invoke(string methodName, float time) => Player.AddInvoke(this, methodName, time);
        public void CancelInvoke(string methodName) => Player.CancelInvoke(this, methodName);
    }
}
