// A stand-in for the Unity engine, not the engine: its values, time, input, preferences and log.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new(0f, 1f, 0f);
        public static Vector3 operator *(Vector3 v, float d) => new(v.x * d, v.y * d, v.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }

    public static class Random
    {
        private static readonly System.Random random = new();
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        /// <summary>
        /// An axis that was never set reads 0 here, where Unity throws for an unknown name. Values
        /// also come back exactly as set, without Unity's gravity and sensitivity.
        /// </summary>
        public static float GetAxis(string axisName) => Engine.axes.GetValueOrDefault(axisName);
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> prefs = new();
        public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
        public static int GetInt(string key) => prefs.GetValueOrDefault(key) as int? ?? 0;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void SetInt(string key, int value) => prefs[key] = value;
    }

    public static class Debug
    {
        public static void LogWarning(object message) => Console.WriteLine(message);
    }
}
