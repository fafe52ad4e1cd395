// Stand-in for UnityEngine.EventSystems.UIBehaviour and EventSystem: EventSystem.current always exists, and whether the pointer is over the UI is a flag the start program sets.
namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components (a MonoBehaviour, as in Unity).</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        /// <summary>Stand-in extra: set by the start program while the pointer is on the UI.</summary>
        public static bool pointerOverUI;

        // A detached instance so that EventSystem.current is never null, even with no EventSystem in the scene.
        static readonly EventSystem detached = new EventSystem();
        static EventSystem live;

        /// <summary>The enabled EventSystem of the scene if there is one, otherwise an always-present stand-in.</summary>
        public static EventSystem current
        {
            get => live != null ? live : detached;
            set => live = value;
        }

        public override string name
        {
            get => gameObject != null ? base.name : "EventSystem";
            set { if (gameObject != null) base.name = value; }
        }

        /// <summary>True only while the start program says the pointer is on the UI (<see cref="pointerOverUI"/>).</summary>
        public bool IsPointerOverGameObject() => pointerOverUI;

        void OnEnable()
        {
            if (live == null) live = this;
        }

        void OnDisable()
        {
            if (ReferenceEquals(live, this)) live = null;
        }
    }
}
