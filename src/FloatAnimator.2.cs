using System;

/// <summary>
/// Linearly interpolates from start to end over wall-clock time, so it ignores Time.timeScale and
/// pausing.
/// </summary>
public class FloatAnimator
{
    float StartValue, EndValue, TotalTime;
    DateTime StartTime;

    public FloatAnimator( float start, float end, float time )
    {
        StartTime = DateTime.Now;
        StartValue = start;
        EndValue = end;
        TotalTime = time;
    }

    public float Update()
    {
        float deltaInt = EndValue - StartValue;
        float remainingTime = TotalTime - (float)(DateTime.Now - StartTime).TotalSeconds;
        // Once the time is up the end value is returned exactly, with no overshoot.
        if (remainingTime <= 0f)
        {
            return EndValue;
        }
        // With a time of 10 and 4 s remaining, progress is 0.6, so 0 to 500 yields 300.
        float progress = 1f - remainingTime / TotalTime;
        float startValue = StartValue + (deltaInt * progress);

        return startValue;
    }
}
