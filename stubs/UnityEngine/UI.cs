// Stand-in for Unity's UI (part of the plain engine stand-in: nothing is drawn): RectTransform,
// Canvas, CanvasGroup, UnityEvent, Text, Image, Button and EventSystem keep what the game sets.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>The position from the parent's anchor, taken here as the local x and y.</summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [System.Serializable]
    public class UnityEvent
    {
        internal List<UnityAction> calls = new List<UnityAction>();

        public UnityEvent() { }
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (var call in calls.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        /// <summary>Sets the alpha at once (nothing is drawn, so there is no fade to watch).</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            color = new Color(color.r, color.g, color.b, alpha);
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// Stand-in for a tap by the host: an inactive or non-interactable button, or one under a
        /// non-interactable CanvasGroup, does nothing; else the button becomes EventSystem.current's
        /// selected object and onClick runs.
        /// </summary>
        public void Press()
        {
            if (!isActiveAndEnabled || !interactable) return;
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponents<CanvasGroup>().Any(g => g.enabled && !g.interactable)) return;
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
            onClick.Invoke();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>The enabled EventSystem on an active object of the scene, or null.</summary>
        public static EventSystem current { get { return FindObjectsOfType<EventSystem>().FirstOrDefault(e => e.enabled); } }

        public GameObject currentSelectedGameObject { get; set; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }
}
