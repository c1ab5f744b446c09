using UnityEngine;

/// <summary>
/// Float animator helper class.
/// </summary>
public class FloatAnimator {
	/// <summary>
	/// m_AktTime holds elapsed seconds for the eased Update but normalized progress from 0 to 1 for
	/// the plain Update, so one instance should be driven by only one of the two overloads.
	/// </summary>
	float m_StartVal;
	float m_EndVal;
	float m_Time;
	float m_AktTime;
	float m_StartTime;
	bool m_Dependent;
	float m_ElasticAmplitude;
	float m_ElasticPeriod;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="FloatAnimator"/> class.
	/// Animation will not start before Update() is first called.
	/// Animation will run time-dependent. That means FloatAnimator will increase the animation
	/// by Time.deltaTime every tick.
	/// </summary>
	/// <param name='p_StartVal'>
	/// Start value of the animated float.
	/// </param>
	/// <param name='p_EndVal'>
	/// End value of the animated float.
	/// </param>
	/// <param name='p_Time'>
	/// Time the float needs to reach it's end value.
	/// </param>
	public FloatAnimator(float p_StartVal, float p_EndVal, float p_Time)
	{
		m_StartVal = p_StartVal;
		m_EndVal = p_EndVal;
		m_Time = p_Time;
		m_AktTime = 0.0f;
		// The start time is only read in time-independent mode, so this constructor leaves it at
		// zero.
		m_StartTime = 0;
		m_Dependent = true;
		m_ElasticAmplitude = 0;
		m_ElasticPeriod = 0;
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="FloatAnimator"/> class. Animation will begin immediatly.
	/// </summary>
	/// <param name='p_StartVal'>
	/// Start value of the animated float.
	/// </param>
	/// <param name='p_EndVal'>
	/// End value of the animated float.
	/// </param>
	/// <param name='p_Time'>
	/// Time the float needs to reach it's end value.
	/// </param>
	/// <param name='p_Dependent'>
	/// <list type="bullet">		
	/// 	<item>
	/// 		<description>true if the animator should animate time-dependant</description>
	/// 	</item>
	/// 	<item>
	/// 		<description>false for time-independent animation</description>
	/// 	</item>
	///  </list>
	/// </param>
	public FloatAnimator(float p_StartVal, float p_EndVal, float p_Time, bool p_Dependent)
	{
		m_StartVal = p_StartVal;
		m_EndVal = p_EndVal;
		m_Time = p_Time;
		m_AktTime = 0.0f;
		// Real time is captured here, so a time-independent animation counts from construction,
		// not from the first Update.
		m_StartTime = Time.realtimeSinceStartup;
		m_Dependent = p_Dependent;
		m_ElasticAmplitude = 0;
		m_ElasticPeriod = 0;
	}
	
	/// <summary>
	/// Configures the elastic parameters.
	/// </summary>
	/// <param name='p_Amplitude'>
	/// Amplitude.
	/// </param>
	/// <param name='p_Period'>
	/// Period.
	/// </param>
	public void ConfigureElastic(float p_Amplitude, float p_Period)
	{
		// Zero for either value selects the built-in default in the elastic easing. Both are read
		// on every elastic evaluation, so a change applies from the next Update.
		m_ElasticAmplitude = p_Amplitude;
		m_ElasticPeriod = p_Period;
	}
	
	/// <summary>
	/// Update the animation, giving back the current value of the animated float.
	/// </summary>
	/// <returns>
	/// Current animation progress.
	/// </returns>
	public float Update()
	{	
		if(m_Dependent)
		{
			// Progress grows by deltaTime over duration each call, e.g. duration 2 and deltaTime
			// 0.5 add 0.25. Lerp clamps progress to 0..1, so after the duration the end value is
			// held.
			return Mathf.Lerp(m_StartVal, m_EndVal, m_AktTime += Time.deltaTime * (1.0f/m_Time));
		}
		else
		{
			// Real time is not scaled by Time.timeScale, so this mode keeps running while the game
			// is slowed or paused.
			return Mathf.Lerp(m_StartVal, m_EndVal, m_AktTime = (Time.realtimeSinceStartup - m_StartTime) * (1.0f/m_Time));
		}
	}
	
	/// <summary>
	/// Update the animation, giving back the current value of the animated float.
	/// This is variant includes one of these easings:
	///  <list type="bullet">
	///		<item>
	/// 		<description>Linear</description>
	/// 	</item>
	/// 	<item>
	/// 		<description>Quadric</description>
	/// 	</item>
	/// 	<item>
	/// 		<description>Cubic</description>
	/// 	</item>
	/// 	<item>
	/// 		<description>Quartic</description>
	/// 	</item>
	/// 	<item>
	/// 		<description>Quintic</description>
	/// 	</item>
	/// 	<item>
	/// 		<description>Sinusoidal</description>
	/// 	</item>
	/// 	<item>
	/// 		<description>Exponential</description>
	/// 	</item>
	/// 	<item>
	/// 		<description>Circular</description>
	/// 	</item>
	/// 	<item>
	/// 		<description>Elastic</description>
	/// 	</item>
	/// 	<item>
	/// 		<description>Back</description>
	/// 	</item>
	/// 	<item>
	/// 		<description>Bounce</description>
	/// 	</item>
	///  </list>
	/// </summary>
	/// <returns>
	/// The value with the chosen easing function.
	/// </returns>
	/// <param name='p_EaseMode'>
	/// The used easing mode.
	/// </param>
	/// <param name='p_EaseFunction'>
	/// The used easing function.
	/// </param>
	public float Update(EaseMode p_EaseMode, EaseFunction p_EaseFunction)
	{	
		// An EaseFunction value without a case returns 0, not the start value.
		float t_Ret = 0.0f;
		
		if(m_Dependent)
		{
			m_AktTime += Time.deltaTime;
		}
		else
		{
			m_AktTime = Time.realtimeSinceStartup - m_StartTime;
		}
		
		
		// Checked before easing, so every ease function sees progress only in [0, 1) and the final
		// value is exactly the end value. A zero duration ends on the first call.
		if(m_AktTime >= m_Time)
		{
			return m_EndVal;
		}
		
		switch(p_EaseFunction)
		{
			case EaseFunction.Linear:
			{
				t_Ret = EaseLinear();
				break;
			}
			case EaseFunction.Quadric:
			{
				t_Ret = EaseQuadric(p_EaseMode);
				break;
			}
			case EaseFunction.Cubic:
			{
				t_Ret = EaseCubic(p_EaseMode);
				break;
			}
			case EaseFunction.Quartic:
			{
				t_Ret = EaseQuartic(p_EaseMode);
				break;
			}
			case EaseFunction.Quintic:
			{
				t_Ret = EaseQuintic(p_EaseMode);
				break;
			}
			case EaseFunction.Sinusoidal:
			{
				t_Ret = EaseSinusoidal(p_EaseMode);
				break;
			}			
			case EaseFunction.Exponential:
			{
				t_Ret = EaseExponential(p_EaseMode);
				break;
			}
			case EaseFunction.Circular:
			{
				t_Ret = EaseCircular(p_EaseMode);
				break;
			}
			case EaseFunction.Elastic:
			{
				t_Ret = EaseElastic(p_EaseMode);
				break;
			}
			case EaseFunction.Back:
			{
				t_Ret = EaseBack(p_EaseMode);
				break;
			}
			case EaseFunction.Bounce:
			{
				t_Ret = EaseBounce(p_EaseMode);
				break;
			}
		}
		
		return t_Ret;
	
	}
	
	#region ease functions
	/// <summary>
	/// Linear easing function.
	/// </summary>
	/// <returns>
	/// The value with the linear easing function.
	/// </returns>
	public float EaseLinear()
	{
		float t_Ret = 0.0f;
		float t_Time = 0.0f;
		
		// Linear has no ease mode.
		t_Time = m_AktTime / m_Time;

		t_Ret = Mathf.Lerp(m_StartVal, m_EndVal, t_Time);	
	
		return t_Ret;
	}
	
	/// <summary>
	/// Easing with quadric algorithm.
	/// </summary>
	/// <returns>
	/// The value to, which the easing function has gone.
	/// </returns>
	/// <param name='p_EaseMode'>
	/// The used easing mode.
	/// </param>
	private float EaseQuadric(EaseMode p_EaseMode)
	{
		float t_Ret = 0.0f;
		float t_Time = 0.0f;
		
		// Each ease function treats any mode other than Out and InOut as ease-in.
		switch(p_EaseMode)
		{
			case EaseMode.Out:
			{
				t_Time = m_AktTime / m_Time;
				t_Ret = -(m_EndVal - m_StartVal) * t_Time * (t_Time - 2) + m_StartVal;
				break;
			}
			case EaseMode.InOut:
			{
				// InOut scales progress to 0..2 so each half spans one unit and covers half the
				// change. From 0 to 10 at half time, t is 1, the else branch shifts it to 0 and
				// gives 5.
				t_Time = m_AktTime / (m_Time / 2.0f);
				if (t_Time < 1)
				{
					t_Ret =  (m_EndVal - m_StartVal) / 2 * t_Time * t_Time + m_StartVal;
				}
				else
				{
					t_Time--;
					t_Ret = -(m_EndVal - m_StartVal) / 2 * ((t_Time) * (t_Time - 2) - 1) + m_StartVal;
				}
				break;
			}
			default:
			{
				t_Time = m_AktTime / m_Time;
				t_Ret = (m_EndVal - m_StartVal) * t_Time * t_Time + m_StartVal;
				break;
			}	
		}
		
		return t_Ret;
	}
	
	/// <summary>
	/// Easing with cubic algorithm.
	/// </summary>
	/// <returns>
	/// The value to, which the easing function has gone.
	/// </returns>
	/// <param name='p_EaseMode'>
	/// The used easing mode.
	/// </param>
	private float EaseCubic(EaseMode p_EaseMode)
	{
		float t_Ret = 0.0f;
		float t_Time = 0.0f;
		
		switch(p_EaseMode)
		{
			case EaseMode.Out:
			{
				t_Time = m_AktTime / m_Time;
				// Shifting progress to -1..0 makes t^3 + 1 rise from 0 to 1; at progress 0.5 it is
				// 0.875.
				t_Time--;
				t_Ret = (m_EndVal - m_StartVal) * (t_Time * t_Time * t_Time + 1) + m_StartVal;
				break;
			}
			case EaseMode.InOut:
			{
				t_Time = m_AktTime / (m_Time / 2.0f);
				if (t_Time < 1)
				{
					t_Ret = (m_EndVal - m_StartVal)/2 * t_Time * t_Time*t_Time + m_StartVal;
				}
				else
				{
					t_Time -= 2;
					t_Ret = (m_EndVal - m_StartVal) / 2 * (t_Time * t_Time * t_Time + 2) + m_StartVal;
				}
				break;
			}
			default:
			{
				t_Time = m_AktTime / m_Time;
				t_Ret = (m_EndVal - m_StartVal) * t_Time * t_Time * t_Time + m_StartVal;
				break;
			}
		}
		
		return t_Ret;
	}
	
	/// <summary>
	/// Easing with quartic algorithm.
	/// </summary>
	/// <returns>
	/// The value to, which the easing function has gone.
	/// </returns>
	/// <param name='p_EaseMode'>
	/// The used easing mode.
	/// </param>
	private float EaseQuartic(EaseMode p_EaseMode)
	{
		float t_Ret = 0.0f;
		float t_Time = 0.0f;
		
		switch(p_EaseMode)
		{
			case EaseMode.Out:
			{
				t_Time = m_AktTime / m_Time;
				t_Time--;
				t_Ret = -(m_EndVal - m_StartVal) * (t_Time * t_Time * t_Time * t_Time - 1) + m_StartVal;
				break;
			}
			case EaseMode.InOut:
			{
				t_Time = m_AktTime / (m_Time/2);
				if (t_Time < 1)
				{
					t_Ret = (m_EndVal - m_StartVal) / 2 * t_Time * t_Time * t_Time * t_Time + m_StartVal;
				}
				else
				{
					t_Time -= 2;
					t_Ret = -(m_EndVal - m_StartVal) / 2 * (t_Time * t_Time * t_Time * t_Time - 2) + m_StartVal;
				}
				break;
			}
			default:
			{
				t_Time = m_AktTime / m_Time;
				t_Ret = (m_EndVal - m_StartVal) * t_Time * t_Time * t_Time * t_Time + m_StartVal;
				break;
			}
		}
		
		return t_Ret;
	}
	
	/// <summary>
	/// Easing with quintic algorithm.
	/// </summary>
	/// <returns>
	/// The value to, which the easing function has gone.
	/// </returns>
	/// <param name='p_EaseMode'>
	/// The used easing mode.
	/// </param>
	private float EaseQuintic(EaseMode p_EaseMode)
	{
		float t_Ret = 0.0f;
		float t_Time = 0.0f;
		
		switch(p_EaseMode)
		{
			case EaseMode.Out:
			{
				t_Time = m_AktTime / m_Time;
				t_Time--;
				t_Ret = (m_EndVal - m_StartVal) * (t_Time * t_Time * t_Time * t_Time * t_Time + 1) + m_StartVal;
				break;
			}
			case EaseMode.InOut:
			{
				t_Time = m_AktTime/(m_Time/2);
				if (t_Time < 1) 
				{
					t_Ret = (m_EndVal - m_StartVal) / 2 * t_Time * t_Time *t_Time*t_Time*t_Time + m_StartVal;
				}
				else
				{
					t_Time -= 2;
					t_Ret = (m_EndVal - m_StartVal) / 2 * (t_Time * t_Time * t_Time * t_Time * t_Time + 2) + m_StartVal;
				}
				break;
			}
			default:
			{
				t_Time = m_AktTime / m_Time;
				t_Ret = (m_EndVal - m_StartVal) * t_Time * t_Time * t_Time * t_Time * t_Time + m_StartVal;
				break;
			}
		}
		
		return t_Ret;
	}

	/// <summary>
	/// Easing with sinusoidal algorithm.
	/// </summary>
	/// <returns>
	/// The value to, which the easing function has gone.
	/// </returns>
	/// <param name='p_EaseMode'>
	/// The used easing mode.
	/// </param>
	private float EaseSinusoidal(EaseMode p_EaseMode)
	{
		float t_Ret = 0.0f;
		float t_Time = 0.0f;
		
		switch(p_EaseMode)
		{
			case EaseMode.Out:
			{
				t_Time = m_AktTime / m_Time;
                // The factor is π/2, so the sine reaches 1 exactly when progress reaches 1.
                t_Ret = (m_EndVal - m_StartVal) * (float)System.Math.Sin(t_Time * (System.Math.PI / 2)) + m_StartVal;
				break;
			}
			case EaseMode.InOut:
			{
				t_Time = m_AktTime/m_Time;
                t_Ret = -((m_EndVal - m_StartVal) / 2) * ((float)System.Math.Cos(System.Math.PI * t_Time) - 1) + m_StartVal;
				break;
			}
			default:
			{
				t_Time = m_AktTime / m_Time;
                t_Ret = -(m_EndVal - m_StartVal) * (float)System.Math.Cos(t_Time * (System.Math.PI / 2)) + (m_EndVal - m_StartVal) + m_StartVal;
				break;
			}
		}
		
		return t_Ret;
	}
	
	/// <summary>
	/// Easing with exponential algorithm.
	/// </summary>
	/// <returns>
	/// The value to, which the easing function has gone.
	/// </returns>
	/// <param name='p_EaseMode'>
	/// The used easing mode.
	/// </param>
	private float EaseExponential(EaseMode p_EaseMode)
	{
		float t_Ret = 0.0f;
		float t_Time = 0.0f;
		
		switch(p_EaseMode)
		{
			case EaseMode.Out:
			{
				t_Time = m_AktTime / m_Time;
                // 2^(-10t) is 1 at t = 0 and 1/1024 at t = 1, so this never lands exactly on the
                // end; the guard in Update supplies it.
                t_Ret = (m_EndVal - m_StartVal) * (-(float)System.Math.Pow(2, -10 * t_Time) + 1) + m_StartVal;
				break;
			}
			case EaseMode.InOut:
			{
				t_Time = m_AktTime / (m_Time / 2);
				if(t_Time < 1)
				{
                    t_Ret = (m_EndVal - m_StartVal) / 2 * (float)System.Math.Pow(2, (10 * (t_Time - 1))) + m_StartVal;
				}
				else
				{
					t_Time--;
                    t_Ret = (m_EndVal - m_StartVal) / 2 * (-(float)System.Math.Pow(2, -10 * t_Time) + 2) + m_StartVal;
				}
				break;
			}
			default:
			{
				t_Time = m_AktTime / m_Time;
                // Ease-in starts 1/1024 of the change above the start value rather than exactly on
                // it.
                t_Ret = (m_EndVal - m_StartVal) * (float)System.Math.Pow(2, (10 * (t_Time - 1))) + m_StartVal;
				break;
			}
		}
		
		return t_Ret;
	}
	
	/// <summary>
	/// Easing with circular algorithm.
	/// </summary>
	/// <returns>
	/// The value to, which the easing function has gone.
	/// </returns>
	/// <param name='p_EaseMode'>
	/// The used easing mode.
	/// </param>
	private float EaseCircular(EaseMode p_EaseMode)
	{
		float t_Ret = 0.0f;
		float t_Time = 0.0f;
		
		switch(p_EaseMode)
		{
			case EaseMode.Out:
			{
				t_Time = m_AktTime / m_Time;
				t_Time--;
                // Progress is below 1, so the shifted t lies in [-1, 0) and the root argument
                // stays non-negative.
                t_Ret = (m_EndVal - m_StartVal) * (float)System.Math.Sqrt(1 - t_Time*t_Time) + m_StartVal;
				break;
			}
			case EaseMode.InOut:
			{
				t_Time = m_AktTime/(m_Time/2);
				if(t_Time < 1)
				{
                    t_Ret = -(m_EndVal - m_StartVal) / 2 * ((float)System.Math.Sqrt(1 - t_Time*t_Time) - 1) + m_StartVal;
				}
				else
				{
					t_Time -= 2;
                    t_Ret = ((m_EndVal - m_StartVal) / 2) * ((float)System.Math.Sqrt(1 - t_Time * t_Time) + 1) + m_StartVal;
				}
				break;
			}
			default:
			{
				t_Time = m_AktTime / m_Time;
				t_Ret = -(m_EndVal - m_StartVal) * ((float)System.Math.Sqrt(1 - t_Time*t_Time) - 1) + m_StartVal;
				break;
			}
		}
		
		return t_Ret;
	}
	
	/// <summary>
	/// Easing with back algorithm.
	/// </summary>
	/// <returns>
	/// The value to, which the easing function has gone.
	/// </returns>
	/// <param name='p_EaseMode'>
	/// The used easing mode.
	/// </param>
	private float EaseBack(EaseMode p_EaseMode)
	{
		float t_Ret = 0.0f;
		float t_Time = 0.0f;
		
		// t_s sets how far Back overshoots. Ease-in at progress 0.5 gives 0.25 * (2.70158 * 0.5 -
		// 1.70158) ≈ -0.088, so 0 to 10 dips to about -0.88 before rising.
		float t_s = 1.70158f;
		
		switch(p_EaseMode)
		{
			case EaseMode.Out:
			{
				t_Time = m_AktTime / m_Time;
				t_Time--;
				t_Ret = (m_EndVal - m_StartVal) * (t_Time*t_Time*((t_s + 1) * t_Time+t_s) + 1) + m_StartVal;
				break;
			}
			case EaseMode.InOut:
			{
				t_Time = m_AktTime / (m_Time / 2);
				if(t_Time < 1)
				{
					// t_s is a fresh local each call, so the in-place scale by 1.525 happens once
					// per evaluation.
					t_Ret = (m_EndVal - m_StartVal) / 2 *( t_Time * t_Time *(((t_s *= (1.525f)) + 1) * t_Time - t_s) ) + m_StartVal;
				}
				else
				{
					t_Time -= 2;
					t_Ret = (m_EndVal - m_StartVal) / 2 *( t_Time * t_Time *(((t_s *= (1.525f)) + 1) * t_Time + t_s) +2 ) + m_StartVal;
				}
				break;
			}
			default:
			{
				t_Time = m_AktTime / m_Time;
				t_Ret = (m_EndVal - m_StartVal) * t_Time * t_Time *((t_s + 1) * t_Time - t_s) + m_StartVal;
				break;
			}
			
		}
			
		return t_Ret;
	}
	
	/// <summary>
	/// t is elapsed time, b the base value, c the total change, d the duration. After dividing by
	/// d, four parabolas join at the breakpoints; 7.5625 is 2.75 squared, so the first reaches c
	/// exactly at t = 1/2.75.
	/// </summary>
	private float BounceHelper(float t, float b, float c, float d)
	{
		float t_Ret = 0.0f;
		
		if ((t/=d) < (1/2.75f))
		{
			t_Ret = c * (7.5625f * t * t) + b;
		}
		else if (t < (2/2.75f))
		{
			// The later arcs bottom out at 0.75, 0.9375 and 0.984375 of c, so the rebounds sink
			// 1/4, 1/16 and 1/64 of the change below the end.
			t_Ret = c*(7.5625f*(t-=(1.5f/2.75f))*t + .75f) + b;
		}
		else if (t < (2.5f/2.75f))
		{
			t_Ret = c*(7.5625f*(t-=(2.25f/2.75f))*t + .9375f) + b;
		}
		else
		{
			t_Ret = c*(7.5625f*(t-=(2.625f/2.75f))*t + .984375f) + b;
		}
		
		
		return t_Ret;
	}
	
	private float BounceInHelper(float t, float b, float c, float d)
	{
		// Plays the bounce backwards in time, turning ease-out into ease-in: the change minus the
		// out-curve at d - t.
		return c - BounceHelper(d-t, 0.0f, c, d) + b;
	}
	
	/// <summary>
	/// Easing with bounce algorithm.
	/// </summary>
	/// <returns>
	/// The value to, which the easing function has gone.
	/// </returns>
	/// <param name='p_EaseMode'>
	/// The used easing mode.
	/// </param>
	private float EaseBounce(EaseMode p_EaseMode)
	{
		float t_Ret = 0.0f;
		
		switch(p_EaseMode)
		{
			case EaseMode.Out: 
			{
				t_Ret = BounceHelper(m_AktTime, m_StartVal, m_EndVal - m_StartVal, m_Time);

				break;
			}
			case EaseMode.InOut:
			{
				if (m_AktTime < m_Time/2.0f)
				{
					// Each half runs the bounce at doubled time with base 0 and is scaled by 0.5,
					// so the first half covers half the change and the second starts from the
					// midpoint.
					t_Ret = BounceInHelper(m_AktTime*2.0f, 0.0f, m_EndVal - m_StartVal, m_Time) * 0.5f + m_StartVal;
				}
				else 
				{
					t_Ret = BounceHelper(m_AktTime*2.0f-m_Time, 0.0f, m_EndVal - m_StartVal, m_Time) * 0.5f + (m_EndVal - m_StartVal)* 0.5f + m_StartVal;
				}
				break;
			}
			default:
			{
				t_Ret = BounceInHelper(m_AktTime, m_StartVal, m_EndVal - m_StartVal, m_Time);
				break;
			}
		}
		return t_Ret;
	}
	
	/// <summary>
	/// Easing with elastic algorithm.
	/// </summary>
	/// <returns>
	/// The value to, which the easing function has gone.
	/// </returns>
	/// <param name='p_EaseMode'>
	/// The used easing mode.
	/// </param>
	private float EaseElastic(EaseMode p_EaseMode)
	{
		float t_Ret = 0.0f;
		float t_Time = 0.0f;
		
		switch(p_EaseMode)
		{
			case EaseMode.Out:
			{
				// Zero elapsed time returns the start value directly; the default period scales
				// with progress and would be zero here, dividing by zero.
				if (m_AktTime == 0)
				{	
					t_Ret =  m_StartVal;
				}
				else if ((t_Time = m_AktTime / m_Time) == 1)
				{
					t_Ret =  m_StartVal + (m_EndVal - m_StartVal);
				}
				else
				{
					float t_period = 0.0f;
					
					// With no configured period, the period is recomputed each call in proportion
					// to progress, e.g. progress 0.5 gives 0.15.
					if(m_ElasticPeriod == 0)
					{
						t_period = m_AktTime / m_Time * 0.3f;
					}
					else
					{
						t_period = m_ElasticPeriod;
					}
					
					float t_amplitude = 0;
					float t_s = 0;
					// A configured amplitude is used only when it is at least the size of the
					// change, which keeps the Asin argument within [-1, 1]. Otherwise the change
					// itself is the amplitude and the phase is a quarter period.
					if (m_ElasticAmplitude == 0 || m_ElasticAmplitude < Mathf.Abs((m_EndVal - m_StartVal)))
					{
						t_amplitude = (m_EndVal - m_StartVal);
						t_s = t_period / 4.0f;
					}
					else
					{
						t_amplitude = m_ElasticAmplitude;
						t_s = t_period / (2 * Mathf.PI) * Mathf.Asin ((m_EndVal-m_StartVal) / t_amplitude);
					}
					
					t_Ret = t_amplitude * (float)System.Math.Pow (2, -10 * t_Time) * (float)System.Math.Sin( (t_Time  * (m_AktTime / m_Time) - t_s ) * (2 * System.Math.PI) / t_period) + (m_EndVal - m_StartVal) + m_StartVal;
				}
				break;
			}
			case EaseMode.InOut:
			{
				if (m_AktTime == 0)
				{	
					t_Ret =  m_StartVal;
				}
				else if ((t_Time = m_AktTime / (m_Time / 2.0f)) == 2)
				{
					t_Ret =  m_StartVal + (m_EndVal - m_StartVal);
				}
				else
				{
					float t_period = 0.0f;
					
					if(m_ElasticPeriod == 0)
					{
						t_period = (m_AktTime / m_Time) * (0.3f*1.5f);
					}
					else
					{
						t_period = m_ElasticPeriod;
					}
					
					float t_amplitude = 0;
					float t_s = 0;
					if (m_ElasticAmplitude == 0 || m_ElasticAmplitude < Mathf.Abs((m_EndVal - m_StartVal)))
					{
						t_amplitude = (m_EndVal - m_StartVal);
						t_s = t_period / 4.0f;
					}
					else
					{
						t_amplitude = m_ElasticAmplitude;
						t_s = t_period / (2 * Mathf.PI) * Mathf.Asin ((m_EndVal - m_StartVal) / t_amplitude);
					}
					
					if (t_Time < 1) 
					{
						// The shift inside Pow runs before Sin reads t_Time, so Sin sees progress
						// moved from 0..1 to -1..0; the order within this line matters.
						t_Ret = (-0.5f * (t_amplitude * (float)System.Math.Pow (2, 10 * (t_Time -= 1)) * (float)System.Math.Sin((t_Time * (m_AktTime / m_Time) - t_s) * (2 * System.Math.PI) / t_period))) + m_StartVal;
					}
					else
					{
						t_Ret = t_amplitude * (float)System.Math.Pow (2, -10 * (t_Time -= 1)) * (float)System.Math.Sin((t_Time * (m_AktTime / m_Time) - t_s) * (2 * System.Math.PI) / t_period) * 0.5f + (m_EndVal - m_StartVal) + m_StartVal;
					}
				}
				break;
			}
			default:
			{
				if (m_AktTime == 0)
				{	
					t_Ret =  m_StartVal;
				}
				else if ((t_Time = m_AktTime / m_Time) >= 1)
				{
					t_Ret =  (m_EndVal - m_StartVal) + m_StartVal;
				}
				else
				{
					float t_s = 0;
					float t_period;
					
					if(m_ElasticPeriod == 0)
					{
						t_period = m_AktTime / m_Time * 0.3f;
					}
					else
					{
						t_period = m_ElasticPeriod;
					}
					
					float t_amplitude = 0;
					
					if (m_ElasticAmplitude == 0 || m_ElasticAmplitude < Mathf.Abs((m_EndVal - m_StartVal)))
					{
						t_amplitude = (m_EndVal - m_StartVal);
						t_s = t_period/4.0f;
					}
					else
					{
						t_amplitude = m_ElasticAmplitude;
						t_s = t_period / (2 * Mathf.PI) * Mathf.Asin ((m_EndVal - m_StartVal) / t_amplitude);
					}
					
					// Same in-expression shift: Sin receives t_Time after it has been reduced by
					// 1.
					t_Ret = -(t_amplitude * (float)System.Math.Pow(2, 10 * (t_Time -= 1)) * (float)System.Math.Sin((t_Time * m_Time - t_s) * (2 * System.Math.PI) / t_period)) + m_StartVal;
				}
				break;
			}
		}
		
		return t_Ret;
	}
	
	#endregion
}

// Which end of the animation an easing function shapes.
public enum EaseMode
{
	In,
	Out,
	InOut
}

public enum EaseFunction
{
	Linear,
	Quadric,
	Cubic,
	Quartic,
	Quintic,
	Sinusoidal,
	Exponential,
	Circular,
	Elastic,
	Back,
	Bounce
}
