// Stand-in for Unity's UnityEngine.EventSystems (engine not available here): the EventSystem
// component with the current selection, pointer event data and the pointer handler interfaces.
// No input module: pointer events reach handlers only when the host or a test calls them.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> enabledSystems = new List<EventSystem>();
        static EventSystem() { EngineHost.Resetting += () => enabledSystems.Clear(); }

        // The last enabled EventSystem; one is made when the scene has none, as a scene's default EventSystem object.
        public static EventSystem current
        {
            get
            {
                enabledSystems.RemoveAll(s => s == null);
                if (enabledSystems.Count == 0) enabledSystems.Add(new GameObject("EventSystem").AddComponent<EventSystem>());
                return enabledSystems[enabledSystems.Count - 1];
            }
        }

        [field: System.NonSerialized] public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

        // The finger with that id (-1: the first, as the mouse a touch simulates) is over a raycast target:
        // a UI Graphic whose RectTransform, taken as screen pixels around its position, holds the point.
        public bool IsPointerOverGameObject() { return IsPointerOverGameObject(-1); }
        public bool IsPointerOverGameObject(int pointerId)
        {
            foreach (var touch in Input.touches)
                if (pointerId < 0 || touch.fingerId == pointerId) return IsOverGraphic(touch.position);
            return false;
        }

        static bool IsOverGraphic(Vector2 point)
        {
            foreach (var root in EngineHost.RootObjects)
                foreach (var g in root.GetComponentsInChildren<UI.Graphic>())
                {
                    var rt = g.transform as RectTransform;
                    if (!g.enabled || !g.raycastTarget || rt == null) continue;
                    Vector3 c = rt.position, s = rt.lossyScale;
                    float hx = rt.sizeDelta.x * Mathf.Abs(s.x) / 2f, hy = rt.sizeDelta.y * Mathf.Abs(s.y) / 2f;
                    if (Mathf.Abs(point.x - c.x) <= hx && Mathf.Abs(point.y - c.y) <= hy && hx > 0f && hy > 0f) return true;
                }
            return false;
        }

        void OnEnable() { enabledSystems.Remove(this); enabledSystems.Add(this); }
        void OnDisable() { enabledSystems.Remove(this); }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
}
