/*
 * Drives a float animator from 0 to 10 over one second on the host's clock of 1/60 s steps,
 * checking linear progress in game or real time, every ease function and mode ending on 10, known
 * values a quarter of the way in, and configured elastic settings.
 */
using System;
using UnityEngine;
using Xunit;

public class FloatAnimatorTests : World
{
    [Fact]
    public void LinearUpdateFollowsGameTimeOrRealTime()
    {
        FloatAnimator t_Game = new FloatAnimator(0, 10, 1);
        FloatAnimator t_Real = new FloatAnimator(0, 10, 1, false);
        float t_Value = 0;
        // At half time scale, 30 steps of 1/60 s are 0.25 s of game time, giving 2.5, while the
        // real-time animator has seen 0.5 s, giving 5; one more second clamps it at 10.
        Time.timeScale = 0.5f;
        for (int i = 0; i < 30; i++)
        {
            Host.Step();
            t_Value = t_Game.Update();
        }
        Assert.Equal(2.5f, t_Value, 3);
        Assert.Equal(5, t_Real.Update(), 3);
        Host.Run(1);
        Assert.Equal(10, t_Real.Update());
    }

    [Fact]
    public void EveryEasingEndsOnTheEndValueAndInOutPassesTheMiddle()
    {
        foreach (EaseFunction t_Function in Enum.GetValues(typeof(EaseFunction)))
        {
            foreach (EaseMode t_Mode in Enum.GetValues(typeof(EaseMode)))
            {
                FloatAnimator t_Animator = new FloatAnimator(0, 10, 1);
                // 61 steps run past the one-second duration, and step 30 is the halfway point,
                // where InOut must be within 0.2 of 5.
                for (int i = 1; i <= 61; i++)
                {
                    Host.Step();
                    float t_Value = t_Animator.Update(t_Mode, t_Function);
                    if (i == 30 && t_Mode == EaseMode.InOut)
                    {
                        Assert.True(Math.Abs(t_Value - 5) < 0.2f, t_Function + " " + t_Value);
                    }
                }
                Assert.Equal(10, t_Animator.Update(t_Mode, t_Function));
            }
        }
    }

    [Fact]
    public void EaseInStartsSlowAndEaseOutFast()
    {
        FloatAnimator t_In = new FloatAnimator(0, 10, 1, false);
        FloatAnimator t_Out = new FloatAnimator(0, 10, 1, false);
        FloatAnimator t_Circular = new FloatAnimator(0, 10, 1, false);
        FloatAnimator t_Elastic = new FloatAnimator(0, 10, 1, false);
        // At progress 0.25, quadric in gives 10·0.25² = 0.625, quadric out gives 10·(1−0.75²) =
        // 4.375, circular in gives 10·(1−√(1−0.0625)) ≈ 0.3175, and elastic in stays inside the
        // envelope ±10·2^(10·(0.25−1)).
        Host.Run(0.25f);
        Assert.Equal(0.625f, t_In.Update(EaseMode.In, EaseFunction.Quadric), 2);
        Assert.Equal(4.375f, t_Out.Update(EaseMode.Out, EaseFunction.Quadric), 2);
        Assert.Equal(0.3175f, t_Circular.Update(EaseMode.In, EaseFunction.Circular), 2);
        Assert.InRange(t_Elastic.Update(EaseMode.In, EaseFunction.Elastic), -10 * Mathf.Pow(2, -7.5f), 10 * Mathf.Pow(2, -7.5f));
    }

    [Fact]
    public void ElasticUsesTheConfiguredAmplitudeAndPeriod()
    {
        FloatAnimator t_Default = new FloatAnimator(0, 10, 1, false);
        FloatAnimator t_Configured = new FloatAnimator(0, 10, 1, false);
        t_Configured.ConfigureElastic(20, 0.5f);
        Host.Run(0.3f);
        float t_DefaultValue = t_Default.Update(EaseMode.Out, EaseFunction.Elastic);
        float t_ConfiguredValue = t_Configured.Update(EaseMode.Out, EaseFunction.Elastic);
        float t_Progress = 0.3f;
        // Recomputes the out-elastic value for amplitude 20 and period 0.5 at progress 0.3; the
        // default animator must give something else.
        float t_Shift = 0.5f / (2 * Mathf.PI) * Mathf.Asin(10 / 20f);
        float t_Expected = 20 * Mathf.Pow(2, -10 * t_Progress) * Mathf.Sin((t_Progress * t_Progress - t_Shift) * 2 * Mathf.PI / 0.5f) + 10;
        Assert.Equal(t_Expected, t_ConfiguredValue, 2);
        Assert.NotEqual(t_DefaultValue, t_ConfiguredValue);
    }
}
