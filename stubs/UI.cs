// Stand-in for Unity's UI and event modules (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events):
// the state the game reads and writes; the host's player presses buttons and taps objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal List<UnityAction> listeners = new List<UnityAction>();
        // Calls set on an object as the editor does (target, method, argument); a copied prefab
        // points them at its own objects.
        internal List<Tuple<Object, string, object>> persistent = new List<Tuple<Object, string, object>>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void AddListener(Object target, string method, object argument = null) { persistent.Add(Tuple.Create(target, method, argument)); }

        public void Invoke()
        {
            foreach (var call in persistent.ToList())
                Player.Call(call.Item1, call.Item2, call.Item3 == null ? new object[0] : new[] { call.Item3 });
            foreach (var call in listeners.ToList()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        protected string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        private float fill = 1;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
        public void SetNativeSize() { }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class CanvasGroup : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
