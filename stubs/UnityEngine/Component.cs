// Stand-in for Unity's Component, Behaviour, CanvasGroup and inspector attributes (not the engine; plain behaviour for the game's scripts).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;

        public string tag
        {
            get => owner.tag;
            set => owner.tag = value;
        }

        public override string name
        {
            get => owner != null ? owner.name : base.name;
            set => owner.name = value;
        }

        // Hook for stand-ins: the component was added or copied into its object (before any message).
        internal virtual void Attached()
        {
        }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => owner.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool isActiveAndEnabled => enabledValue && owner != null && owner.activeInHierarchy;

        // A MonoBehaviour switched on or off gets OnEnable / OnDisable while its object is active.
        public bool enabled
        {
            get => enabledValue;
            set
            {
                bool was = enabledValue;
                enabledValue = value;
                if (this is MonoBehaviour m && value && !was)
                {
                    Loop.Wake(m);
                }
                else if (this is MonoBehaviour n && !value)
                {
                    Loop.Disable(n);
                }
            }
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        float alphaValue = 1f;

        // Kept within 0..1, as Unity does.
        public float alpha
        {
            get => alphaValue;
            set => alphaValue = Mathf.Clamp01(value);
        }

        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        /// <summary>
        /// The height argument is discarded; Unity's attribute keeps it in a public height field.
        /// </summary>
        public SpaceAttribute(float height = 8)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is discarded; Unity's attribute keeps it in a public header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }
}
