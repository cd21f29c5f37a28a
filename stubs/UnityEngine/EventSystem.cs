// Stand-in for Unity's EventSystem (not the engine; it only records the selected object).
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        internal static EventSystem instance;

        // The scene's EventSystem, else one made on first use.
        public static EventSystem current
        {
            get => instance = instance ? instance : FindObjectOfType<EventSystem>() ?? new EventSystem();
            set => instance = value;
        }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        void OnEnable() => instance = this;
    }
}
