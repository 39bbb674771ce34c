// Stand-in for SFML.Net's SFML.System: the members the game calls, nothing more.
using System;
using System.Runtime.InteropServices;

namespace SFML.System
{
    /// <summary>
    /// A 2D float vector, laid out as CSFML's sfVector2f. Equality compares both coordinates
    /// exactly, so positions can be looked up in lists and dictionaries.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2f
    {
        public float X;
        public float Y;

        public Vector2f(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2f operator *(Vector2f v, float factor) => new Vector2f(v.X * factor, v.Y * factor);
        public static bool operator ==(Vector2f a, Vector2f b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(Vector2f a, Vector2f b) => !(a == b);

        public override bool Equals(object obj) => obj is Vector2f other && this == other;
        public override int GetHashCode() => HashCode.Combine(X, Y);
    }
}
