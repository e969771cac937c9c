// Stand-in for the Unity engine: vectors, maths, randomness, time, input fed by the host, the
// cursor and the application.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1f / magnitude) : new Vector3();
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1f;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2();
        public Vector2 normalized => ((Vector3)this).normalized;
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta) => Vector3.MoveTowards(current, target, maxDistanceDelta);
    }

    public record struct Vector2Int(int x, int y)
    {
        public static Vector2Int zero => new Vector2Int(0, 0);
        public static Vector2Int up => new Vector2Int(0, 1);
        public static Vector2Int down => new Vector2Int(0, -1);
        public static Vector2Int left => new Vector2Int(-1, 0);
        public static Vector2Int right => new Vector2Int(1, 0);
        public static Vector2Int operator +(Vector2Int a, Vector2Int b) => new Vector2Int(a.x + b.x, a.y + b.y);
    }

    // A turn about z alone, all that a 2D game uses.
    public struct Quaternion
    {
        float z;

        public static Quaternion identity => new Quaternion();
        /// <summary>
        /// Only the z angle is kept and x and y are ignored, unlike Unity, where Euler builds a
        /// full 3D rotation.
        /// </summary>
        public static Quaternion Euler(Vector3 euler) => new Quaternion { z = euler.z * (float)Math.PI / 180f };

        public static Vector3 operator *(Quaternion q, Vector3 v) =>
            new Vector3(v.x * (float)Math.Cos(q.z) - v.y * (float)Math.Sin(q.z), v.x * (float)Math.Sin(q.z) + v.y * (float)Math.Cos(q.z), v.z);
    }

    public static class Mathf
    {
        public static float Log10(float f) => (float)Math.Log10(f);
        public static int Min(int a, int b) => Math.Min(a, b);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        // max is excluded; Range(n, n) gives n.
        public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;

        // max is included.
        public static float Range(float min, float max) => min + (max - min) * generator.Next(16777217) / 16777216f;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float deltaTime => unscaledDeltaTime * timeScale;
    }

    public enum KeyCode
    {
        Escape = 27,
        Space = 32
    }

    // Fed by the host: the keys and the mouse button pressed for one frame, and the held axes.
    public static class Input
    {
        public static HashSet<KeyCode> keysDown = new();
        public static bool mouseDown;
        public static float horizontal, vertical;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// Only button 0 can report a press here, while Unity also reads the other mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        /// <summary>
        /// Any other axis name gives 0 in this stub, unlike Unity, which throws for an axis that is
        /// not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0f;
    }

    public enum CursorLockMode
    {
        None,
        Confined
    }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        // Set by Quit; the host stops.
        public static bool quitRequested;

        /// <summary>
        /// Unity's Quit closes the player; this only sets the flag.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }
}
