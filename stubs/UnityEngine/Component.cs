// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the script base classes, their
// lookups and coroutines (run by PlayerLoop).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken, started, enableSent;
        [NonSerialized] internal PlayerLoop.Handlers handlers;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }

        /// <summary>
        /// A tag that is not defined just gives false here, unlike Unity, which throws.
        /// </summary>
        public bool CompareTag(string tag) => go.tag == tag;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

        internal virtual bool IsEnabled => true;
    }

    public class Behaviour : Component
    {
        [NonSerialized] bool enabledSelf = true;

        public bool enabled
        {
            get => enabledSelf;
            set
            {
                if (enabledSelf == value) return;
                enabledSelf = value;
                if (destroyed || go == null || !go.Live || !awoken || PlayerLoop.deferAwake) return;
                if (value) PlayerLoop.SendEnable(this);
                else PlayerLoop.SendDisable(this);
            }
        }

        public bool isActiveAndEnabled => enabledSelf && go != null && go.Live;

        internal override bool IsEnabled => enabledSelf;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine) => PlayerLoop.StopCoroutine(this, routine);

        public void StopAllCoroutines() => PlayerLoop.StopAllCoroutines(this);
    }
}
