/*
 * XML-serializable root holding the path positions, which CollectibleSpawner indexes at 60 per
 * second.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Xml.Serialization;

[XmlRoot]
public class PositionObject
{
	[XmlElement]
	public List<Vector3> m_Positions;
}
