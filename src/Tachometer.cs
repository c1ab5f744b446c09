using UnityEngine;
using UnityEngine.UI;

//the UI-Element must be a Text
[RequireComponent(typeof(Text))]
public class Tachometer : MonoBehaviour
{
    /// <summary>
    /// Shown speed is the distance moved per physics step times 3.6, so 10 units per second reads
    /// as "36 km/h".
    /// </summary>
    private float m_CurrentSpeed;
    /// <summary>
    /// On the first step this is the origin, so the first reading can spike.
    /// </summary>
    private Vector3 m_LastPosition = Vector3.zero;

    //Method to calculate the current speed
    void FixedUpdate()
    {
        //Calculate speed from the distance moved since the last step
        m_CurrentSpeed = (this.transform.position - m_LastPosition).magnitude / Time.deltaTime;

        //The Tachometer also gets an additional factor (just visual)
        m_CurrentSpeed *= 3.6f;
        //Reset position as new every fixedupdate
        m_LastPosition = this.transform.position;

        //Set current speed to the UI Text-Element
        this.gameObject.GetComponent<Text>().text = m_CurrentSpeed.ToString("F0") + " km/h";
    }
}
