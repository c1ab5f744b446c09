/*
 * Spawns collectible prefabs around a recorded path. Awake reads a list of positions from the XML
 * text asset and starts one or two Invoke timers, SpawnGood and SpawnBad, each of which schedules
 * itself again. Each call looks up the path point for the current animation time plus a surplus
 * and places an item at a random point in the upper half of a sphere around it. It gives the item
 * a drift velocity along one axis of a direction transform and destroys it after 10 seconds. The
 * update mode decides which timers run and which kind of item each one makes, while OnEnable,
 * OnDisable, Refresh and Stop start or cancel the timers.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

public class CollectibleSpawner : MonoBehaviour
{
	/// <summary>
	/// Seconds between SpawnGood calls, and also the delay before the first call after Awake,
	/// OnEnable or Refresh.
	/// </summary>
	public float m_SpawnTime = 0.75f;
	/// <summary>
	/// Radius used for good items placed by SpawnGood; the bad items it places in Both mode use a
	/// fixed 0.5 instead.
	/// </summary>
	public float m_SpawnRadius = 2;

	public SpawnUpdateMode m_CurrentUpdateMode;
	public DistributionMode m_CurrentDistributionMode;

	/// <summary>
	/// These four settings drive the drift for SpawnGood: how the axis is chosen, the transform
	/// that supplies the axes, the speed, and the Space handed to each Collectible.
	/// </summary>
	public SpawnMode m_CurrentSpawnMode;
	public Transform m_SpawnDirection;
	public float m_AxisMoveSpeed;
	public Space m_CollectibleMoveSpace;

	/// <summary>
	/// The same four settings, used by SpawnBad.
	/// </summary>
	public SpawnMode m_CurrentSpawnMode2;
	public Transform m_SpawnDirection2;
	public float m_AxisMoveSpeed2;
	public Space m_CollectibleMoveSpace2;

	/// <summary>
	/// Period and radius for SpawnBad, the counterparts of m_SpawnTime and m_SpawnRadius.
	/// </summary>
	public float m_SpawnTime2 = 0.75f;
	public float m_SpawnRadius2 = 2;

	/// <summary>
	/// XML text that Awake deserializes into pData; it must be assigned before Awake runs.
	/// </summary>
	public TextAsset FileName;
	PositionObject pData;
	/// <summary>
	/// Flipped before each Alternating pick; because it starts false, the first item in that mode
	/// is good.
	/// </summary>
	private bool m_LastSpawnWasGood;

	void Awake()
	{
		pData = new PositionObject ();
		XmlSerializer deserializer = new XmlSerializer(typeof(PositionObject));
		using (TextReader reader = new StringReader(FileName.text))
		{
			pData = deserializer.Deserialize(reader) as PositionObject;
			// The timers start here in Awake, so the first OnEnable finds them already pending and
			// its IsInvoking checks do not start a second chain.
			if (m_CurrentUpdateMode == SpawnUpdateMode.Both || m_CurrentUpdateMode == SpawnUpdateMode.GoodOnly || m_CurrentUpdateMode == SpawnUpdateMode.Separate)
			{
				Invoke("SpawnGood", m_SpawnTime);
			}
			if (m_CurrentUpdateMode == SpawnUpdateMode.BadOnly || m_CurrentUpdateMode == SpawnUpdateMode.Separate)
			{
				Invoke("SpawnBad", m_SpawnTime2);
			}
		}
	}

	private void SpawnGood()
	{
		// Must be loaded to get the position

		float animationTime = ValueManager.Instance.GetCurrentAnimation().time;
		// Positions are sampled 60 times per second: an animation time of 2.5 s plus a surplus of
		// 0.5 s gives 3.0 × 60 = index 180.
		int frameFromTime = Mathf.FloorToInt((animationTime + ValueManager.Instance.SpawnSurplusTime) * 60);

		Vector3 centerPos = Vector3.zero;
		// Past the end of the list, the center stays at the world origin.
		if (frameFromTime < pData.m_Positions.Count)
		{
			centerPos = pData.m_Positions[frameFromTime];
		}

		GameObject mySpawn = null;

		// Gen random pos
		Vector3 randomOffset = Random.insideUnitSphere;
		// Flipping a negative y keeps the offset in the upper hemisphere, so items never appear
		// below the path point.
		if (randomOffset.y < 0)
			randomOffset.y = -randomOffset.y;

		Vector3 spawnPosition = centerPos + (randomOffset * m_SpawnRadius);
		// Used for bad items in Both mode, which spawn within 0.5 units whatever m_SpawnRadius is.
		Vector3 spawnPosition2 = centerPos + (randomOffset * 0.5f);



		// Set moving direction
		Vector3 moveSpeed = Vector3.zero;

		switch (m_CurrentSpawnMode)
		{
		case SpawnMode.SpawnOnXAxis:
			moveSpeed = m_SpawnDirection.right * m_AxisMoveSpeed;
			break;
		case SpawnMode.SpawnOnYAxis:
			moveSpeed = m_SpawnDirection.up * m_AxisMoveSpeed;
			break;
		case SpawnMode.SpawnOnZAxis:
			moveSpeed = m_SpawnDirection.forward * m_AxisMoveSpeed;
			break;
		case SpawnMode.SpawnOnXYAxis:
			// Random.Range(0, 100) returns 0–99, so only 51–99 take the first axis: 49% first, 51%
			// second; the XZ and YZ cases split the same way.
			if (Random.Range(0, 100) > 50)
			{
				moveSpeed = m_SpawnDirection.right * m_AxisMoveSpeed;
			}
			else
			{
				moveSpeed = m_SpawnDirection.up * m_AxisMoveSpeed;
			}
			break;
		case SpawnMode.SpawnOnXZAxis:
			if (Random.Range(0, 100) > 50)
			{
				moveSpeed = m_SpawnDirection.right * m_AxisMoveSpeed;
			}
			else
			{
				moveSpeed = m_SpawnDirection.forward * m_AxisMoveSpeed;
			}
			break;
		case SpawnMode.SpawnOnYZAxis:
			if (Random.Range(0, 100) > 50)
			{
				moveSpeed = m_SpawnDirection.forward * m_AxisMoveSpeed;
			}
			else
			{
				moveSpeed = m_SpawnDirection.up * m_AxisMoveSpeed;
			}
			break;
		case SpawnMode.Off:

			// Off cancels both timers, disables the component and returns before the reschedule at
			// the end, so spawning stops until the component is re-enabled or Refresh runs.
			CancelInvoke("SpawnGood");
			CancelInvoke("SpawnBad");
			enabled = false;

			return;
		default:
			break;
		}
		// Instantiate object
		switch (m_CurrentUpdateMode)
		{
		case SpawnUpdateMode.Both:
			bool isGood = true;
			switch (m_CurrentDistributionMode)
			{
			case DistributionMode.Random:
				// As above, 51–99 out of 0–99, so items are good 49% of the time.
				isGood = Random.Range(0, 100) > 50;
				break;
			case DistributionMode.Alternating:
				m_LastSpawnWasGood = !m_LastSpawnWasGood;
				isGood = m_LastSpawnWasGood;
				break;
			case DistributionMode.Good25Bad75:
				// Values 0–24 out of 0–99 give exactly 25% good; the next case uses 0–74 for 75%.
				isGood = Random.Range (0, 100) < 25;
				break;
			case DistributionMode.Good75Bad25:
				isGood = Random.Range (0, 100) < 75;
				break;
			}
				
			if (isGood)
			{
				mySpawn = Instantiate(Resources.Load("Prefabs/CollectibleGood"), spawnPosition, Random.rotation) as GameObject;
				mySpawn.GetComponent<Collectible>().m_Translation = moveSpeed;
				mySpawn.GetComponent<Collectible>().m_MoveSpace = m_CollectibleMoveSpace;
				mySpawn.GetComponent<Collectible>().m_Good = true;
			}
			else
			{
				mySpawn = Instantiate(Resources.Load("Prefabs/CollectibleBad"), spawnPosition2, Random.rotation) as GameObject;
				mySpawn.GetComponent<Collectible>().m_Translation = moveSpeed;
				mySpawn.GetComponent<Collectible>().m_MoveSpace = m_CollectibleMoveSpace;
				mySpawn.GetComponent<Collectible>().m_Good = false;
			}
			break;
		// In Separate mode SpawnGood makes only good items; SpawnBad supplies the bad ones on its
		// own timer.
		case SpawnUpdateMode.Separate:
		case SpawnUpdateMode.GoodOnly:
			mySpawn = Instantiate(Resources.Load("Prefabs/CollectibleGood"), spawnPosition, Random.rotation) as GameObject;
			mySpawn.GetComponent<Collectible>().m_Translation = moveSpeed;
			mySpawn.GetComponent<Collectible>().m_MoveSpace = m_CollectibleMoveSpace;
			mySpawn.GetComponent<Collectible>().m_Good = true;
			break;
		}
		// Every spawned item lives at most 10 seconds.
		Destroy(mySpawn, 10);

		// Scheduling again at the end turns the single Invoke into a repeating timer with period
		// m_SpawnTime; CancelInvoke ends the chain.
		Invoke("SpawnGood", m_SpawnTime);
	}

	/// <summary>
	/// Mirrors SpawnGood using the second set of settings and m_SpawnRadius2, and spawns only bad
	/// items, in Separate or BadOnly mode.
	/// </summary>
	private void SpawnBad()
	{
		// Must be loaded to get the position

		float animationTime = ValueManager.Instance.GetCurrentAnimation().time;
		int frameFromTime = Mathf.FloorToInt((animationTime + ValueManager.Instance.SpawnSurplusTime) * 60);

		Vector3 centerPos = Vector3.zero;
		if (frameFromTime < pData.m_Positions.Count)
		{
			centerPos = pData.m_Positions[frameFromTime];
		}

		GameObject mySpawn = null;

		// Gen random pos
		Vector3 randomOffset = Random.insideUnitSphere;
		if (randomOffset.y < 0)
			randomOffset.y = -randomOffset.y;

		Vector3 spawnPosition = centerPos + (randomOffset * m_SpawnRadius2);
		Vector3 spawnPosition2 = centerPos + (randomOffset * 0.5f);



		// Set moving direction
		Vector3 moveSpeed = Vector3.zero;

		switch (m_CurrentSpawnMode2)
		{
		case SpawnMode.SpawnOnXAxis:
			moveSpeed = m_SpawnDirection2.right * m_AxisMoveSpeed2;
			break;
		case SpawnMode.SpawnOnYAxis:
			moveSpeed = m_SpawnDirection2.up * m_AxisMoveSpeed2;
			break;
		case SpawnMode.SpawnOnZAxis:
			moveSpeed = m_SpawnDirection2.forward * m_AxisMoveSpeed2;
			break;
		case SpawnMode.SpawnOnXYAxis:
			if (Random.Range(0, 100) > 50)
			{
				moveSpeed = m_SpawnDirection2.right * m_AxisMoveSpeed2;
			}
			else
			{
				moveSpeed = m_SpawnDirection2.up * m_AxisMoveSpeed2;
			}
			break;
		case SpawnMode.SpawnOnXZAxis:
			if (Random.Range(0, 100) > 50)
			{
				moveSpeed = m_SpawnDirection2.right * m_AxisMoveSpeed2;
			}
			else
			{
				moveSpeed = m_SpawnDirection2.forward * m_AxisMoveSpeed2;
			}
			break;
		case SpawnMode.SpawnOnYZAxis:
			if (Random.Range(0, 100) > 50)
			{
				moveSpeed = m_SpawnDirection2.forward * m_AxisMoveSpeed2;
			}
			else
			{
				moveSpeed = m_SpawnDirection2.up * m_AxisMoveSpeed2;
			}
			break;
		case SpawnMode.Off:

			// Off in m_CurrentSpawnMode2 also cancels the good timer, so all spawning stops.
			CancelInvoke("SpawnGood");
			CancelInvoke("SpawnBad");
			enabled = false;

			return;
		default:
			break;
		}
		// Instantiate object
		switch (m_CurrentUpdateMode)
		{
		case SpawnUpdateMode.Separate:
		case SpawnUpdateMode.BadOnly:
			mySpawn = Instantiate(Resources.Load("Prefabs/CollectibleBad"), spawnPosition, Random.rotation) as GameObject;
			mySpawn.GetComponent<Collectible>().m_Translation = moveSpeed;
			mySpawn.GetComponent<Collectible>().m_MoveSpace = m_CollectibleMoveSpace2;
			mySpawn.GetComponent<Collectible>().m_Good = false;
			break;
		}
		Destroy(mySpawn, 10);
		// Scheduled again with m_SpawnTime2, independent of the good timer.
		Invoke("SpawnBad", m_SpawnTime2);
	}

	/// <summary>
	/// Same frame lookup as the spawners but with a surplus given by the caller; it returns the
	/// origin when pData is null or the index is past the end.
	/// </summary>
	public Vector3 GetPos(float surplustime)
	{
		// Must be loaded to get the position
		float animationTime = ValueManager.Instance.GetCurrentAnimation().time;
		int frameFromTime = Mathf.FloorToInt((animationTime + surplustime) * 60);

		Vector3 centerPos = Vector3.zero;
		if (pData != null && frameFromTime < pData.m_Positions.Count)
		{
			centerPos = pData.m_Positions[frameFromTime];
		}

		return centerPos;
	}

	void OnDisable()
	{
		// Cancels both chains so nothing spawns while the component is disabled; OnEnable restarts
		// them.
		CancelInvoke("SpawnGood");
		CancelInvoke("SpawnBad");
	}

	void OnEnable()
	{
		// The IsInvoking guards prevent a second chain while a timer is still pending, as on the
		// first enable right after Awake.
		if (!IsInvoking("SpawnGood"))
		{
			if (m_CurrentUpdateMode == SpawnUpdateMode.Both || m_CurrentUpdateMode == SpawnUpdateMode.GoodOnly || m_CurrentUpdateMode == SpawnUpdateMode.Separate)
			{
				Invoke("SpawnGood", m_SpawnTime);
			}
		}

		if (!IsInvoking("SpawnBad"))
		{
			if (m_CurrentUpdateMode == SpawnUpdateMode.BadOnly || m_CurrentUpdateMode == SpawnUpdateMode.Separate)
			{
				Invoke("SpawnBad", m_SpawnTime2);
			}
		}
	}
	public void Stop()
	{
		CancelInvoke("SpawnGood");
		CancelInvoke("SpawnBad");
		// Destroys every active Collectible found in the scene, including ones not spawned here;
		// the component stays enabled, so Refresh can restart spawning.
		List<Collectible> spawned = new List<Collectible>(FindObjectsOfType<Collectible>());
		for (int i = 0; i < spawned.Count; i++)
		{
			Destroy(spawned[i].gameObject);
		}
		spawned.Clear();
	}
	public void Refresh()
	{
		// Cancelling first, then rescheduling, makes edits to the update mode or spawn times take
		// effect; the first new item arrives after a full period.
		CancelInvoke("SpawnGood");
		CancelInvoke("SpawnBad");
		if (m_CurrentUpdateMode == SpawnUpdateMode.Both || m_CurrentUpdateMode == SpawnUpdateMode.GoodOnly || m_CurrentUpdateMode == SpawnUpdateMode.Separate)
		{
			Invoke("SpawnGood", m_SpawnTime);
		}
		if (m_CurrentUpdateMode == SpawnUpdateMode.BadOnly || m_CurrentUpdateMode == SpawnUpdateMode.Separate)
		{
			Invoke("SpawnBad", m_SpawnTime2);
		}
	}
}

// Which timers spawn: both kinds from SpawnGood, one kind only, or each kind on its own timer.
public enum SpawnUpdateMode
{
	Both,
	GoodOnly,
	BadOnly,
	Separate
}

// How SpawnGood picks good or bad items in Both mode.
public enum DistributionMode
{
	Random,
	Alternating,
	Good25Bad75,
	Good75Bad25
}

// The axis along which spawned items drift; Off stops spawning.
public enum SpawnMode
{
	SpawnOnXAxis,
	SpawnOnYAxis,
	SpawnOnZAxis,
	SpawnOnXYAxis,
	SpawnOnXZAxis,
	SpawnOnYZAxis,
	Off
}
