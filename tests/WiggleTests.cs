/*
 * Checks that a Wiggle drives a named field on another component over a range. The Wiggle helper
 * builds scene 0 with the target, runs the optional setup before the Wiggle exists, then points
 * the Wiggle at the target and field name with an evaluation speed of 1. A name such as "material
 * - color - r" reaches a value through properties, separated by " - ". Tests run Host for some
 * time and read the field.
 */
using System;
using UnityEngine;
using Xunit;

public class WiggleTests : World
{
    // Loads a scene with a T whose field p_Field a Wiggle on another object drives over p_Min..p_Max.
    private static T Wiggle<T>(string p_Field, WiggleMode p_Mode, WiggleApplyMode p_Apply, float p_Min, float p_Max, Action<T> p_Setup = null) where T : Component
    {
        T t_Target = null;
        Scene(() =>
        {
            t_Target = Make<T>("Target");
            p_Setup?.Invoke(t_Target);
            Wiggle t_Wiggle = Make<Wiggle>("Wiggler");
            t_Wiggle.m_ComponentToUse = t_Target;
            t_Wiggle.m_NameOfFieldToUse = p_Field;
            t_Wiggle.m_Mode = p_Mode;
            t_Wiggle.m_ApplyMode = p_Apply;
            t_Wiggle.m_Range = new Vector2(p_Min, p_Max);
            t_Wiggle.m_EvaluationSpeed = 1;
        });
        return t_Target;
    }

    [Fact]
    public void CurveModeReplacesAFloatFieldDirectOrBehindTwoProperties()
    {
        Collectible t_Target = Wiggle<Collectible>("RotationSpeed", WiggleMode.Curve, WiggleApplyMode.Replace, 10, 20);
        Host.Run(0.5f);
        // Half a second at speed 1 puts the curve near its middle, about 15 of 10..20.
        Assert.InRange(t_Target.RotationSpeed, 14.6f, 15.1f);
        // The setup gives the renderer a material so the material, color, r path has a value to
        // reach.
        MeshRenderer t_Renderer = Wiggle<MeshRenderer>("material - color - r", WiggleMode.Curve, WiggleApplyMode.Replace, 0.2f, 0.4f, r => r.sharedMaterial = new Material((Shader)null));
        Host.Run(0.5f);
        Assert.InRange(t_Renderer.material.color.r, 0.29f, 0.31f);
    }

    [Fact]
    public void AddModeOffsetsAnIntFieldFromItsStartValueFloored()
    {
        ValueManager t_Target = Wiggle<ValueManager>("MaximumDataPackets", WiggleMode.Random, WiggleApplyMode.Add, 2, 2.9f, v => v.MaximumDataPackets = 20);
        Host.Run(0.5f);
        // Add mode starts from the field's value of 20, and the random offset between 2 and 2.9 is
        // floored to 2 for the int field, giving 22.
        Assert.Equal(22, t_Target.MaximumDataPackets);
    }

    [Fact]
    public void PerlinModeDrivesAFieldOfAProperty()
    {
        Light t_Target = Wiggle<Light>("color - r", WiggleMode.PerlinNoise, WiggleApplyMode.Replace, 0.2f, 0.4f);
        // Starting at -1, outside the range, lets the first comparison pass; after that each 0.2 s
        // step must give a new value in range.
        float t_Last = -1;
        for (int i = 0; i < 5; i++)
        {
            Host.Run(0.2f);
            Assert.InRange(t_Target.color.r, 0.2f, 0.4f);
            Assert.NotEqual(t_Last, t_Target.color.r);
            t_Last = t_Target.color.r;
        }
    }
}
