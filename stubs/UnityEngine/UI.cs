// Stands in for the Unity engine's UI and events: texts, images, sliders and buttons hold what the
// game sets, and a button's listeners run when the host presses it.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners_ = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners_.Add(call); }
        public void Invoke()
        {
            foreach (UnityAction call in listeners_.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>An object holds at most one graphic.</summary>
    public abstract class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fillAmount_ = 1;
        public float fillAmount { get => fillAmount_; set => fillAmount_ = Mathf.Clamp01(value); }
        public void SetNativeSize() { }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Slider : Behaviour
    {
        float value_;
        public float value { get => value_; set => value_ = Mathf.Clamp01(value); }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
