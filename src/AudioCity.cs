/*
 * Builds a grid of cubes under this object and, each frame, reshapes one row from the spectrum of
 * everything the listener hears. The row index advances every frame, so successive spectra spread
 * across the grid. Start creates the rows. Update fetches 1024 bins, averages equal groups of them
 * into one value per cube, and sets that value as the cube's height and as the material's _Value.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioCity : MonoBehaviour
{
	[Tooltip("Spacing between buildings in x and z")]
	public Vector2 m_Spacing;
	[Tooltip("Size of buildings in x and z, and height of spectrum multiplied by y")]
	public Vector3 m_Scaling;
	[Tooltip("Number of rows in z direction")]
	public int m_Depth;
	[Tooltip("Number of rows in x direction, must be a power of 2. We take 1024 samples compressed into SpectrumWith readings.")]
	public int m_SpectrumWidth;
	public Material m_Material;

	//List of rows, each holding a list of buildings
	List<List<GameObject>> m_Buidlings;
	int m_CurrentIndex;
	//FFT Sample
	private float[] spectrum;

	// Use this for initialization
	void Start () 
	{
		// Update splits the 1024 bins into m_SpectrumWidth equal groups, so the width has to
		// divide 1024 exactly.
		if (!IsPowerOfTwo(m_SpectrumWidth))
		{
			Debug.LogError("AudioCity Spectrum Width must be a power of 2!");
			Debug.Break();
		}

		spectrum = new float[1024];
		m_CurrentIndex = 0;
		m_Buidlings = new List<List<GameObject>>();
		// The loop below runs from -offsetZ to offsetZ - 1, so a depth of 5 gives offsetZ 2 and
		// four rows.
		int offsetZ = Mathf.FloorToInt(m_Depth * 0.5f);
		//Building row generation (Z)
		for (int z = -offsetZ; z < offsetZ; z++) 
		{
			List<GameObject> row = new List<GameObject>(64);
			int offsetX = Mathf.FloorToInt(m_SpectrumWidth * 0.5f);
			//Building generation (X)
			for (int x = -offsetX; x < offsetX; x++) 
			{
				GameObject building = GameObject.CreatePrimitive(PrimitiveType.Cube);
				// Cubes are centred on this object. Width 8 gives x from -4 to 3, each multiplied
				// by the spacing.
				building.transform.position = transform.position + new Vector3(x * m_Spacing.x, 0, z * m_Spacing.y);
				building.transform.localScale = m_Scaling;
				building.name = "Building_"+x*m_Spacing.x+"_"+z*m_Spacing.y;
				building.transform.parent = transform;

				building.GetComponent<Renderer>().material = m_Material;

				row.Add(building);
			}
			m_Buidlings.Add(row);
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
		//Spectrum of everything the listener hears
		AudioListener.GetSpectrumData(spectrum, 0, FFTWindow.BlackmanHarris);
		//Current row
		m_CurrentIndex = (m_CurrentIndex += 1) % m_Buidlings.Count;
		//Building (X) scaling
		for (int x = 0; x < m_SpectrumWidth; x++)
		{
			//take an average for this building
			int step = 1024 / m_SpectrumWidth;
			// With width 64, step is 16, so building x averages bins 16x to 16x + 15.
			float average = 0;
			//Sampling
			for (int i = x * step; i < step + x * step; i++) {
				// Each bin is weighted by 30 + i², which boosts the higher bins, and each term is
				// capped at 30. The average therefore stays at or below 30, and the height at or
				// below 30 * m_Scaling.y.
				average += Mathf.Clamp((spectrum[i] * (30 + i * i)),0.0f,30.0f);
			}
			// Renderer.material gives this cube its own material instance, so each building's
			// _Value is set independently.
			m_Buidlings[m_CurrentIndex][x].GetComponent<Renderer>().material.SetFloat("_Value",average / step * m_Scaling.y);
			
			m_Buidlings[m_CurrentIndex][x].transform.localScale = new Vector3(m_Scaling.x, average / step * m_Scaling.y, m_Scaling.z);
		}
	}

	private bool IsPowerOfTwo(int x)
	{
		// x & (x - 1) clears the lowest set bit, leaving 0 only for powers of two: 8 & 7 = 0, but
		// 6 & 5 = 4. Zero is rejected explicitly.
		return x == 0 ? false : (x & (x - 1)) == 0;
	}
}
