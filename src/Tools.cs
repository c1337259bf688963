/*
 * Static helpers in nested classes: angles and distances with y pointing down, a percent roll, and
 * line splitting.
 */
using System;

public class Tools
{
	public class Angle
	{
		// Degrees from point 1 to point 2, 0 toward -y and growing clockwise (x right, y down).
		public static float GetAngle360(float x1, float y1, float x2, float y2)
		{
			float angle = (float) (Math.Atan2(x2 - x1, y1 - y2) * 180.0 / Math.PI);
			return angle < 0 ? angle + 360f : angle;
		}

		/// <summary>
		/// Inverse of GetAngle360: angle 90 with length 2 gives x 2, and GetArcY at angle 0 gives
		/// -length, toward -y.
		/// </summary>
		public static float GetArcX(float angle, float length)
		{
			return (float) Math.Sin(angle * Math.PI / 180.0) * length;
		}

		public static float GetArcY(float angle, float length)
		{
			return -(float) Math.Cos(angle * Math.PI / 180.0) * length;
		}

		public static float GetDistance(float x1, float y1, float x2, float y2)
		{
			return (float) Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
		}
	}

	public class Rand
	{
		/// <summary>
		/// Range gives 0 to 99, so percent 0 never passes and 100 always does.
		/// </summary>
		public static bool CheckPercent(int percent)
		{
			return UnityEngine.Random.Range(0, 100) < percent;
		}
	}

	public class String
	{
		public static string[] GetStringLines(string text)
		{
			if (text == null)
			{
				return null;
			}
			// A trailing newline leaves an empty last entry.
			return text.Replace("\r\n", "\n").Split('\n');
		}
	}
}
