/*
 * Keeps NumLines randomized copies of the m_Lines prefabs alive at this object. Each copy gets a
 * random width, height, yaw, vertical offset of up to 3 units, and TronLine speed. Every 1.5 s the
 * oldest copy is destroyed and a new random one is added at the end. m_Instances works as a
 * first-in, first-out list, so the count stays at NumLines.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Tron : MonoBehaviour {
	public int NumLines = 5;
	public List<GameObject> m_Lines;

	List<GameObject> m_Instances;

	void Start () 
	{
		m_Instances = new List<GameObject>();
		for (int i = 0; i < NumLines; i++)
		{
			// The int Random.Range excludes the maximum, so any prefab index from 0 to Count - 1
			// can come up.
			int index = UnityEngine.Random.Range(0, m_Lines.Count);
			GameObject line = Instantiate(m_Lines[index], transform.position, Quaternion.identity) as GameObject;
			line.transform.localScale = new Vector3(UnityEngine.Random.Range(0.5f, 2.0f), UnityEngine.Random.Range(0.5f, 3.0f), 1);
			line.transform.Rotate(new Vector3(0, UnityEngine.Random.Range(0.0f, 360f), 0));
			line.GetComponent<TronLine>().m_Speed = UnityEngine.Random.Range(0.08f, 0.2f);
			// Replaces the spawn position to add the random height offset.
			line.transform.position = new Vector3(transform.position.x, transform.position.y + UnityEngine.Random.Range(0.0f, 3.0f), transform.position.z);
			m_Instances.Add(line);
		}
		// The first replacement comes 1.5 s after Start, then one every 1.5 s.
		InvokeRepeating("UpdateLines", 1.5f, 1.5f);
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	void UpdateLines()
	{
		// Index 0 holds the oldest line, because new lines are always appended.
		GameObject destroyMe = m_Instances[0];
		m_Instances.Remove(destroyMe);
		Destroy(destroyMe);

		int index = UnityEngine.Random.Range(0, m_Lines.Count);
		GameObject line = Instantiate(m_Lines[index], transform.position, Quaternion.identity) as GameObject;
		line.transform.localScale = new Vector3(UnityEngine.Random.Range(0.5f, 2.0f), UnityEngine.Random.Range(0.5f, 3.0f), 1);
		line.transform.Rotate(new Vector3(0, UnityEngine.Random.Range(0.0f, 360f), 0));
		line.GetComponent<TronLine>().m_Speed = UnityEngine.Random.Range(0.08f, 0.2f);
		line.transform.position = new Vector3(transform.position.x, transform.position.y + UnityEngine.Random.Range(0.0f, 3.0f), transform.position.z);
		m_Instances.Add(line);
	}
}
