// Replacement for the AutoFade helper, written from its caller (AutoFadeTarget): draws the
// full-screen fade quad with GL in the fade colour.
using UnityEngine;

public static class AutoFade
{
    // The fade colour; clear (nothing shows) until set.
    public static Color s_Color;

    public static void DrawQuad()
    {
        GL.PushMatrix();
        GL.LoadOrtho();
        GL.Begin(GL.QUADS);
        GL.Color(s_Color);
        GL.Vertex3(0f, 0f, -1f);
        GL.Vertex3(0f, 1f, -1f);
        GL.Vertex3(1f, 1f, -1f);
        GL.Vertex3(1f, 0f, -1f);
        GL.End();
        GL.PopMatrix();
    }
}
