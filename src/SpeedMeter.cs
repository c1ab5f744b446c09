using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives a slider by packet count and flashes a highlight bar whose width and alpha fade out
/// whenever the value moves.
/// </summary>
public class SpeedMeter : MonoBehaviour
{
    //Slider used for the Speedometer itself
    public Slider m_SpeedMeter;
    //The Image used as Highlight Effect
    public Image m_HighlightEffectImage;
    //Animators
    private FloatAnimator m_HighlightAlpha, m_ValueAnim, m_WidthAnim;
    //The BorderImage I vow
    private Image m_BorderImage;

    //Initializes all the values necessary for this class
    void Start()
    {
        //Set max-value of Slider to the maxDatapackets
        m_SpeedMeter.maxValue = ValueManager.Instance.MaximumDataPackets;
        //find the Borderimage
        m_BorderImage = GameObject.Find("Border").GetComponent<Image>();
        //set Highlightcolor to transparent
        m_HighlightEffectImage.color = new Color(1, 0, 0, 0);
        //create new animators
        m_HighlightAlpha = new FloatAnimator(0, 0, .1f);
        // Start and end are equal, so the slider stays at 0 until ChangeValue supplies a real
        // animation.
        m_ValueAnim = new FloatAnimator(0, 0, .1f);
        // Width 20 is the resting highlight width that ResetWidth restores after each flash.
        m_WidthAnim = new FloatAnimator(20, 20, .1f);
        //disable the BorderImage
        m_BorderImage.enabled = false;
    }

    //Always setting the values to the new ones
    void Update()
    {
        //Calculate the new Highlight-Color
        m_HighlightEffectImage.color = new Color(1, 1, 1, m_HighlightAlpha.Update());
        //Also calcualte new value-position for the slider
        m_SpeedMeter.value = m_ValueAnim.Update();        
        //Calculate new width for the Highlightpoints
        m_HighlightEffectImage.rectTransform.sizeDelta = new Vector2(m_WidthAnim.Update(), m_HighlightEffectImage.rectTransform.sizeDelta.y);

        //Enable BorderImage if needed
        m_BorderImage.enabled = true;
        // The border shows only while the value lies strictly between min and max; at either end
        // it is hidden.
        if (m_SpeedMeter.value <= m_SpeedMeter.minValue)
            m_BorderImage.enabled = false;
        if (m_SpeedMeter.value >= m_SpeedMeter.maxValue)
            m_BorderImage.enabled = false;
    }

    //Method to change values in the meter
    public void ChangeValue(float newValue)
    {
        //We don't want no reseting while we are in the middle of the highlighting process
        CancelInvoke("ResetWidth");

        //If newValue is higher then m_SpeedMeter.value the highlight effect appears on the right side
        if (newValue > m_SpeedMeter.value)
        {
            // An increase puts the highlight at x 15, on the right side of the bar.
            m_HighlightEffectImage.rectTransform.anchoredPosition = new Vector2(15, 0);
            // Every animation starts from the slider's current, possibly mid-animation, value, so
            // quick successive calls chain smoothly.
            m_ValueAnim = new FloatAnimator(m_SpeedMeter.value, newValue, .3f);
            m_HighlightAlpha = new FloatAnimator(1, 0, .25f);
            m_WidthAnim = new FloatAnimator(20, 0, .25f);
            // 0.3 s matches the value animation, so the width returns to 20 only after the flash
            // and the fill have finished.
            Invoke("ResetWidth", .3f);
        }
        //When newValue is lower, we just negate the animations
        else if (newValue < m_SpeedMeter.value)
        {
            // A decrease puts the highlight at x 0; apart from that it runs the same animations as
            // an increase.
            m_HighlightEffectImage.rectTransform.anchoredPosition = new Vector2(0, 0);
            m_ValueAnim = new FloatAnimator(m_SpeedMeter.value, newValue, .3f);
            m_HighlightAlpha = new FloatAnimator(1, 0, .25f);
            m_WidthAnim = new FloatAnimator(20, 0, .25f);
            Invoke("ResetWidth", .3f);
        }
    }

    //After the Animation we Reset the Width to the initial value
    private void ResetWidth()
    {
        // The near-zero duration restores width 20 almost immediately.
        m_WidthAnim = new FloatAnimator(20, 20, 0.01f);
    }
}
