// Stand-in for Unity's EventSystems: pointer event data and the handler interfaces scripts implement.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2,
        }

        public InputButton button;
        public Vector2 position;
        public GameObject pointerEnter;

        public PointerEventData(EventSystem _eventSystem)
        {
        }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData _eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData _eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData _eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData _eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData _eventData);
    }

    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData _eventData);
    }

    public interface IDeselectHandler : IEventSystemHandler
    {
        void OnDeselect(BaseEventData _eventData);
    }

    public interface ISubmitHandler : IEventSystemHandler
    {
        void OnSubmit(BaseEventData _eventData);
    }

    public class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject _selected)
        {
            // Only stores the object; Unity also sends deselect and select events to the old and
            // new selections, and those events never happen here.
            currentSelectedGameObject = _selected;
        }

        /// <summary>A pointer click on the object: its click handlers, as the input module would call them.</summary>
        public static void Click(GameObject _target, PointerEventData.InputButton _button = PointerEventData.InputButton.Left)
        {
            PointerEventData data = new PointerEventData(current) { button = _button, pointerEnter = _target };
            // Only the target's own handlers run; Unity's input module passes a click up to the
            // nearest parent that has a handler.
            foreach (IPointerClickHandler h in _target.GetComponents<IPointerClickHandler>())
            {
                if (h is Behaviour b && !b.isActiveAndEnabled)
                {
                    continue;
                }
                h.OnPointerClick(data);
            }
        }
    }
}
