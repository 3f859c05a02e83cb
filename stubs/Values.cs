// A stand-in for the Unity engine, not the engine: its values, time, input, sound and physics
// components, as far as the game's scripts use them. There are no speakers: sounds are written
// to standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static Vector2 up => new(0, 1);
        public static Vector2 zero => new(0, 0);

        public Vector2 normalized
        {
            get
            {
                float length = MathF.Sqrt(x * x + y * y);
                return length > 0 ? new(x / length, y / length) : zero;
            }
        }

        public static Vector2 operator *(Vector2 v, float d) => new(v.x * d, v.y * d);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float d) => new(v.x * d, v.y * d, v.z * d);

        /// <summary>
        /// Eases towards target as a critically damped spring over Time.deltaTime; velocity carries
        /// the motion from one call to the next.
        /// </summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
        {
            float omega = 2f / MathF.Max(0.0001f, smoothTime);
            float x = omega * Time.deltaTime;
            float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            Vector3 change = current - target;
            Vector3 temp = (velocity + change * omega) * Time.deltaTime;
            velocity = (velocity - temp * omega) * decay;
            return target + (change + temp) * decay;
        }
    }

    public record struct Vector3Int(int x, int y, int z);

    public record struct Color(float r, float g, float b, float a);

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static float Sin(float f) => MathF.Sin(f);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Input
    {
        /// <summary>
        /// Set by the host: the value of each axis held down; 0 for an axis it never set.
        /// </summary>
        public static readonly Dictionary<string, float> axes = new();

        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    /// <summary>
    /// A blank placeholder with a name.
    /// </summary>
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;

        public void Play() => Console.WriteLine("music: " + clip.name);

        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine("sound: " + oneShot.name);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
