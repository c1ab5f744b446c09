// Replacement for VRStandardAssets' VRCameraFade, written from its callers (GamePlay, IntroScene):
// coroutines fade a full-screen Image from or to the fade colour, and with it the listener volume.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace VRStandardAssets.Utils
{
    public class VRCameraFade : MonoBehaviour
    {
        public Image m_FadeImage;
        public Color m_FadeColor = Color.black;
        public float m_FadeDuration = 2f;

        public float FadeDuration { get { return m_FadeDuration; } }

        public IEnumerator BeginFadeIn(bool fadeAudio)
        {
            return Fade(1f, 0f, fadeAudio);
        }

        public IEnumerator BeginFadeOut(bool fadeAudio)
        {
            return Fade(0f, 1f, fadeAudio);
        }

        // Image alpha goes p_From -> p_To, volume the opposite way, one step a frame.
        private IEnumerator Fade(float p_From, float p_To, bool p_FadeAudio)
        {
            for (float elapsed = 0f; ; elapsed += Time.deltaTime)
            {
                float t = m_FadeDuration > 0f ? Mathf.Clamp01(elapsed / m_FadeDuration) : 1f;
                Color color = m_FadeColor;
                color.a = Mathf.Lerp(p_From, p_To, t);
                m_FadeImage.color = color;
                if (p_FadeAudio)
                {
                    AudioListener.volume = Mathf.Lerp(1f - p_From, 1f - p_To, t);
                }
                if (t >= 1f)
                {
                    yield break;
                }
                yield return null;
            }
        }
    }
}
