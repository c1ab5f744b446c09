/*
 * On the first trigger entry, hides the crosshair and slider and shows the end canvas. It then
 * animates the score shown from 0 to the value GamePlay.EndGame returns over m_AnimationTime, and
 * Update writes the floored value each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGame : MonoBehaviour
{

    public GameObject m_OldCanvas;
    public GameObject m_NewCanvas;
    public Text m_Text;

	public float m_AnimationTime = 10;

    private FloatAnimator m_PointAnimator;

	void Update()
	{
        if (m_NewCanvas.activeSelf)
        {
            m_Text.text = Mathf.FloorToInt(m_PointAnimator.Update()).ToString();
        }
	}

    void OnTriggerEnter()
    {
        // The race has already ended on an earlier entry.
        if (m_NewCanvas.activeSelf)
            return;
        GameObject.Find( "Crosshair" ).SetActive( false );
        GameObject.Find( "Slider" ).SetActive( false );
        m_NewCanvas.SetActive( true );
        m_Text.text = "0";
        // EndGame returns a string, which is parsed as a float, so it must hold a number.
        m_PointAnimator = new FloatAnimator( 0, float.Parse( FindObjectOfType<GamePlay>().EndGame() ), m_AnimationTime );
    }
}
