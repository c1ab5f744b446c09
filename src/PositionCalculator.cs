/*
 * Samples the DataRacer animation on m_Anim at fixed time steps, records m_RefObject's world
 * position at each step, and saves the list as XML. Because of ExecuteInEditMode, every enable
 * runs the bake, in the editor as well. FillData disables the component when it finishes, so the
 * next enable runs it again.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Xml.Serialization;

[ExecuteInEditMode]
public class PositionCalculator : MonoBehaviour 
{
	public GameObject m_Anim;
	public GameObject m_RefObject;
	public float m_UpdateIntervallPerSecond;
	public string FileName;

	private PositionObject m_PosData;

	public void FillData() 
	{
		m_PosData = new PositionObject();
		if (m_PosData.m_Positions != null) {m_PosData.m_Positions.Clear();}
		m_PosData.m_Positions = new List<Vector3>();
		float timeValue = 0;
		while (timeValue < m_Anim.GetComponent<Animation>()["DataRacer"].length)
		{
			m_Anim.GetComponent<Animation>()["DataRacer"].time = timeValue;
			m_Anim.GetComponent<Animation>().Sample();
			Vector3 temp = m_RefObject.transform.position;
			m_PosData.m_Positions.Add(temp);
			// At 30 updates per second the step is 1/30 s, so a 2 s clip yields about 60
			// positions.
			timeValue += 1.0f/m_UpdateIntervallPerSecond;	
		}

		SaveXML();

		this.enabled = false;
	}

	public void SaveXML()
	{
		var serializer = new XmlSerializer(typeof(PositionObject));
		// Overwrites FileName.xml, a path resolved against the working directory.
		using (var stream = File.Create(FileName + ".xml"))
		{
			serializer.Serialize(stream, m_PosData);
		}
	}
 
	public void OnEnable()
	{
		FillData();
	}
}
