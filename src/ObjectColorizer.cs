/*
 * Tints a set of renderers and shared materials by network generation. Start sets all of them to
 * the GPRS colour, ColorizeObjects picks a target colour by index and sets the Colorize flag, and
 * Update blends every material toward the target while the flag is set. The flag clears once the
 * first renderer's colour, or else the first shared material's, equals the target exactly.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectColorizer : MonoBehaviour {

    public Color m_GPRSColor;
    public Color m_EDGEColor;
    public Color m_UMTSColor;
    public Color m_LTEColor;

    public List<Renderer> m_Materials;
    public List<Material> m_sharedMaterials;
    private bool Colorize = false;
    public Color m_CurrentColor;
    void Start()
    {
        foreach (var R in m_Materials)
        {
            // Renderer.material gives each renderer its own material instance, whereas
            // m_sharedMaterials entries are assets shared by every object using them.
            R.material.color = m_GPRSColor;
        }
        foreach (var M in m_sharedMaterials)
        {
            M.color = m_GPRSColor;
        }

        m_CurrentColor = m_GPRSColor;
    }

    void Update()
    {
        if(Colorize)
        {
            foreach (var R in m_Materials)
            {
                // Each frame covers deltaTime*1.5 of the remaining gap; at 60 fps that is 2.5
                // percent, so the colour approaches the target gradually.
                R.material.color = Color.Lerp(R.material.color, m_CurrentColor, Time.deltaTime*1.5f);
            }
            foreach (var M in m_sharedMaterials)
            {
                M.color = Color.Lerp(M.color, m_CurrentColor, Time.deltaTime * 1.5f);
            }
            // Both completion checks sit under this test, so with no renderers the blending never
            // stops.
            if (m_Materials.Count > 0)
            {
                if (m_Materials[0].material.color.Equals(m_CurrentColor))
                {
                    Colorize = false;
                }
                else if (m_sharedMaterials.Count > 0)
                {
                    if (m_sharedMaterials[0].color.Equals(m_CurrentColor))
                    {
                        Colorize = false;
                    }
                }


            }
        }
    }
    public void ColorizeObjects(int index)
    {
        Colorize = true;

        // Index 1, 2 and 3 select EDGE, UMTS and LTE; any other value, including 0, falls back to
        // GPRS.
        switch (index)
        {
            case 1:
                 m_CurrentColor = m_EDGEColor;
                break;
            case 2:
                 m_CurrentColor = m_UMTSColor;
                break;
            case 3:
                m_CurrentColor = m_LTEColor;
                break;
            default:
                m_CurrentColor = m_GPRSColor;
                break;
        }
    }
}
