// Replacement for the SENBDL demo's shared state, written from its caller
// (SENBDLGlowingOrbitingCube): the main cube registers itself so others can read its glow colour.
using UnityEngine;

public static class SENBDLGlobal
{
    public static SENBDLMainCube mainCube;
}

public class SENBDLMainCube : MonoBehaviour
{
    public Color glowColor;

    void Awake()
    {
        SENBDLGlobal.mainCube = this;
    }
}
