// Stand-in for Unity's GameObject (not the engine; plain behaviour for the game's scripts).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal int sceneIndex;   // build index of its scene while it is a root (see SceneIndex)

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            sceneIndex = Loop.buildingScene >= 0 ? Loop.buildingScene : SceneManager.activeIndex;
            Attach(new Transform());
            Loop.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as the tag here, unlike Unity, which throws when the tag is not
        /// defined in the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept here, unlike Unity, which takes only layers 0 to 31 and logs an error
        /// for other values.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // The scene it lives in: that of its root.
        internal int SceneIndex => transform.root.gameObject.sceneIndex;

        // Children follow; those inactive themselves stay so.
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (was != activeInHierarchy)
            {
                Loop.SetActiveTree(this, !was);
            }
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            if (c is Transform t && transform != null)
            {
                // A RectTransform takes the old Transform's place, values and children.
                Transform old = transform;
                t.parentTransform = old.parentTransform;
                t.children.AddRange(old.children);
                t.children.ForEach(child => child.parentTransform = t);
                t.localPosition = old.localPosition;
                t.localRotation = old.localRotation;
                t.localScale = old.localScale;
                List<Transform> siblings = t.parentTransform?.children;
                siblings?.Insert(siblings.IndexOf(old), t);
                siblings?.Remove(old);
                old.destroyed = true;
                components[0] = transform = t;
                return;
            }
            components.Add(c);
            transform = transform ?? (Transform)c;
            if (c is MonoBehaviour m)
            {
                Loop.behaviours.Add(m);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // Null serializable fields get empty instances; a MonoBehaviour wakes if the object is active.
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || (type == typeof(RectTransform) && transform is RectTransform))
            {
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Serial.FillNulls(c, 0);
            c.Attached();
            if (c is MonoBehaviour m)
            {
                Loop.Wake(m);
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default(T);
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        // This object and its descendants, depth first; inactive ones only when asked.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return new T[0];
            }
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        // Calls the method on every MonoBehaviour of an active object, enabled or not.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour m in activeInHierarchy ? components.OfType<MonoBehaviour>().ToArray() : new MonoBehaviour[0])
            {
                if (!m.destroyed)
                {
                    Loop.Send(m, methodName, value);
                }
            }
        }
    }
}
