// Stand-in for UnityEngine (the Unity engine's scripting API): value types and static helpers
// (Color, Vector2, Vector3, Quaternion, Mathf, Random, Time, Debug).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;

		public Color(float p_r, float p_g, float p_b, float p_a) { r = p_r; g = p_g; b = p_b; a = p_a; }
		public Color(float p_r, float p_g, float p_b) : this(p_r, p_g, p_b, 1f) { }

		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float p_x, float p_y) { x = p_x; y = p_y; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float p_x, float p_y, float p_z) { x = p_x; y = p_y; z = p_z; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float p_x, float p_y, float p_z, float p_w) { x = p_x; y = p_y; z = p_z; w = p_w; }
		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }
	}

	public static class Mathf
	{
		public static int Max(int p_a, int p_b) { return Math.Max(p_a, p_b); }
		public static float Max(float p_a, float p_b) { return Math.Max(p_a, p_b); }
		public static int Min(int p_a, int p_b) { return Math.Min(p_a, p_b); }
		public static float Min(float p_a, float p_b) { return Math.Min(p_a, p_b); }
		public static float Floor(float p_f) { return (float)Math.Floor(p_f); }
		// Halves go to the even number, as in the engine.
		public static float Round(float p_f) { return (float)Math.Round(p_f); }
		public static int RoundToInt(float p_f) { return (int)Math.Round(p_f); }
	}

	public static class Random
	{
		static System.Random s_Random = new System.Random();

		public static void InitState(int p_seed) { s_Random = new System.Random(p_seed); }

		/// p_max is excluded (returns p_min when the range is empty).
		public static int Range(int p_min, int p_max) { return p_max <= p_min ? p_min : s_Random.Next(p_min, p_max); }

		/// Both ends included.
		public static float Range(float p_min, float p_max) { return p_min + (float)s_Random.NextDouble() * (p_max - p_min); }
	}

	public static class Time
	{
		internal static double s_Time;

		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float p_dt)
		{
			frameCount++;
			// No cap: Unity clamps deltaTime to Time.maximumDeltaTime, while this stub takes any
			// step as given.
			deltaTime = p_dt * timeScale;
			s_Time += deltaTime;
		}

		internal static void Reset()
		{
			s_Time = 0;
			deltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	/// Everything goes to stderr.
	public static class Debug
	{
		/// <summary>
		/// Fixed true, unlike Unity, where it is false in a release player.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object p_message) { Console.Error.WriteLine(p_message); }
		public static void LogWarning(object p_message) { Console.Error.WriteLine("[warning] " + p_message); }
		public static void LogError(object p_message) { Console.Error.WriteLine("[error] " + p_message); }
		public static void LogException(Exception p_exception) { Console.Error.WriteLine("[exception] " + p_exception); }
	}
}
