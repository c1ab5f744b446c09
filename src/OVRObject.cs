/*
 * XML-serializable root holding two rotation values as elements.
 */
using UnityEngine;

using System.Xml.Serialization;

[XmlRoot]
public class OVRObject
{
	[XmlElement]
	public float m_FirstRotation;
	[XmlElement]
	public float m_SecondRotation;
}
