// Stand-in for the Unity engine's value types and static services (UnityEngine): only the members
// that the game's scripts and the start call. Input holds what the start says is held this frame;
// GUI records what is drawn, as there is no renderer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    /// <summary>A rotation, held as its Euler angles in degrees.</summary>
    public struct Quaternion
    {
        Vector3 angles;

        public static Quaternion identity => new Quaternion();

        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        static float Wrap(float degrees) => (degrees % 360f + 360f) % 360f;
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0);
        public static Color cyan => new Color(0, 1, 1);
        public static Color magenta => new Color(1, 0, 1);
        public static Color blue => new Color(0, 0, 1);
        public static Color yellow => new Color(1, 1, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f);
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Matrix4x4
    {
        float[] m;

        public float this[int row, int column] => m[row * 4 + column];

        /// <summary>Translation, then rotation (about z, then x, then y), then scale.</summary>
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Vector3 e = q.eulerAngles;
            double x = e.x * Math.PI / 180, y = e.y * Math.PI / 180, z = e.z * Math.PI / 180;
            float cx = (float)Math.Cos(x), sx = (float)Math.Sin(x);
            float cy = (float)Math.Cos(y), sy = (float)Math.Sin(y);
            float cz = (float)Math.Cos(z), sz = (float)Math.Sin(z);
            return new Matrix4x4
            {
                m = new[]
                {
                    (cy * cz + sy * sx * sz) * s.x, (sy * sx * cz - cy * sz) * s.y, sy * cx * s.z, pos.x,
                    cx * sz * s.x, cx * cz * s.y, -sx * s.z, pos.y,
                    (cy * sx * sz - sy * cz) * s.x, (sy * sz + cy * sx * cz) * s.y, cy * cx * s.z, pos.z,
                    0, 0, 0, 1,
                },
            };
        }
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>An int from min up to max, max excluded.</summary>
        public static int Range(int min, int max) => source.Next(min, max);

        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public enum KeyCode
    {
        A,
        Q,
        Z,
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        /// <summary>Sets the keys held in this frame; those not held in the last one are pressed.</summary>
        public static void Hold(IEnumerable<KeyCode> keys)
        {
            var now = new HashSet<KeyCode>(keys);
            pressed = new HashSet<KeyCode>(now.Except(held));
            held = now;
        }
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(1, 1, 1));
        public static int depth;

        /// <summary>Each texture drawn in this frame, with its rect and the matrix it was drawn under.</summary>
        public static readonly List<(Texture texture, Rect position, Matrix4x4 matrix)> drawn = new List<(Texture, Rect, Matrix4x4)>();

        public static void DrawTexture(Rect position, Texture image)
        {
            drawn.Add((image, position, matrix));
        }
    }
}
