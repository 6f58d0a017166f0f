/// <summary>
/// Digit counting and the easing curves the tweens use (t runs from 0 to 1).
/// </summary>
public static class MathUtils
{
	/// <summary>
	/// Decimal digits of the magnitude; 1 for 0.
	/// </summary>
	public static int GetNumDigits(int value)
	{
		long v = System.Math.Abs((long)value);
		int digits = 1;
		while (v >= 10)
		{
			v /= 10;
			digits++;
		}
		return digits;
	}

	public static float LinearLerp(float from, float to, float t)
	{
		return from + (to - from) * t;
	}

	public static float QuadraticAccelerateLerp(float from, float to, float t)
	{
		return from + (to - from) * t * t;
	}

	public static float CubicAccelerateLerp(float from, float to, float t)
	{
		return from + (to - from) * t * t * t;
	}

	public static float CubicDecelerateLerp(float from, float to, float t)
	{
		float u = 1f - t;
		return from + (to - from) * (1f - u * u * u);
	}
}
