// Stand-in for Unity's UI (uGUI) and its event system: graphics keep their colour, text, sprite and
// value; CrossFadeAlpha tweens an alpha; RaycastAll hits the rectangles under a screen point.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // A rectangle on the screen: anchoredPosition is in pixels from the screen's centre.
    public class RectTransform : Component
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        // The alpha CrossFadeAlpha tweens (Unity keeps it on the CanvasRenderer, apart from color).
        public float CurrentAlpha { get; private set; } = 1f;
        private float m_FromAlpha, m_ToAlpha, m_FadeTime, m_FadeDuration;
        private bool m_Fading, m_FadeUnscaled;

        public RectTransform rectTransform
        {
            get
            {
                RectTransform rect = GetComponent<RectTransform>();
                return rect != null ? rect : gameObject.AddComponent<RectTransform>();
            }
        }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            m_FromAlpha = CurrentAlpha;
            m_ToAlpha = alpha;
            m_FadeTime = 0f;
            m_FadeDuration = duration;
            m_FadeUnscaled = ignoreTimeScale;
            // As in Unity, an inactive graphic jumps to the end of the tween.
            m_Fading = duration > 0f && gameObject.activeInHierarchy;
            if (!m_Fading)
            {
                CurrentAlpha = alpha;
            }
        }

        internal static void Tick()
        {
            foreach (Graphic graphic in Host.Live<Graphic>())
            {
                if (!graphic.m_Fading)
                {
                    continue;
                }
                graphic.m_FadeTime += graphic.m_FadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                float t = Math.Min(graphic.m_FadeTime / graphic.m_FadeDuration, 1f);
                graphic.CurrentAlpha = graphic.m_FromAlpha + (graphic.m_ToAlpha - graphic.m_FromAlpha) * t;
                graphic.m_Fading = t < 1f;
            }
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        private Sprite m_OverrideSprite;
        public Sprite sprite { get; set; }
        // Reads back the sprite shown: the override when set, else sprite.
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set { m_OverrideSprite = value; }
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Slider : Behaviour
    {
        private float m_MinValue, m_MaxValue = 1f, m_Value;
        public float minValue { get { return m_MinValue; } set { m_MinValue = value; this.value = m_Value; } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; this.value = m_Value; } }
        public float value
        {
            get { return m_Value; }
            set { m_Value = Math.Max(m_MinValue, Math.Min(m_MaxValue, value)); }
        }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }

        /// <summary>
        /// This does nothing here; Unity rebuilds the layout and geometry of every canvas at once.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }

        // Graphics drawn later lie on top, so they come first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            List<UI.Graphic> graphics = Host.Live<UI.Graphic>();
            // Hits are ordered only by their position in the live list: Canvas.sortingOrder and
            // depth are not consulted as Unity's raycasters do. Any enabled raycast-target graphic
            // can be hit, even without a canvas or GraphicRaycaster.
            for (int i = graphics.Count - 1; i >= 0; i--)
            {
                UI.Graphic graphic = graphics[i];
                if (!graphic.raycastTarget || !graphic.enabled)
                {
                    continue;
                }
                RectTransform rect = graphic.rectTransform;
                float x = eventData.position.x - Screen.width * 0.5f - rect.anchoredPosition.x;
                float y = eventData.position.y - Screen.height * 0.5f - rect.anchoredPosition.y;
                if (Math.Abs(x) <= rect.sizeDelta.x * 0.5f && Math.Abs(y) <= rect.sizeDelta.y * 0.5f)
                {
                    raycastResults.Add(new RaycastResult { gameObject = graphic.gameObject });
                }
            }
        }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }
}
