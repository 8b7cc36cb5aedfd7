// Stand-in for the Godot engine's C# API (GodotSharp): the value types and maths that the library
// uses, with Godot's names, signatures and meaning.
namespace Godot;

public struct Vector2
{
    public float X;
    public float Y;

    public Vector2(float x, float y)
    {
        X = x;
        Y = y;
    }

    public static Vector2 Zero => new(0, 0);
    public static Vector2 One => new(1, 1);

    public static Vector2 operator +(Vector2 left, Vector2 right) => new(left.X + right.X, left.Y + right.Y);
    public static Vector2 operator -(Vector2 left, Vector2 right) => new(left.X - right.X, left.Y - right.Y);
    public static Vector2 operator -(Vector2 vec) => new(-vec.X, -vec.Y);
    public static Vector2 operator *(Vector2 vec, float scale) => new(vec.X * scale, vec.Y * scale);
    public static Vector2 operator *(Vector2 left, Vector2 right) => new(left.X * right.X, left.Y * right.Y);

    public float Length() => MathF.Sqrt(X * X + Y * Y);

    /// <summary>
    /// A zero vector stays zero.
    /// </summary>
    public Vector2 Normalized()
    {
        var length = Length();
        return length == 0 ? Zero : new Vector2(X / length, Y / length);
    }

    public float Dot(Vector2 with) => X * with.X + Y * with.Y;

    /// <summary>
    /// The angle to the X axis in radians, from -Pi to Pi.
    /// </summary>
    public float Angle() => MathF.Atan2(Y, X);

    public static Vector2 FromAngle(float angle) => new(MathF.Cos(angle), MathF.Sin(angle));

    public override string ToString() => $"({X}, {Y})";
}

public struct Vector3
{
    public float X;
    public float Y;
    public float Z;

    public Vector3(float x, float y, float z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public override string ToString() => $"({X}, {Y}, {Z})";
}

public struct Rect2
{
    public Rect2(Vector2 position, Vector2 size)
    {
        Position = position;
        Size = size;
    }

    public Vector2 Position { get; set; }
    public Vector2 Size { get; set; }
}

public struct Basis
{
    /// <summary>
    /// The first column: where the local X axis points.
    /// </summary>
    public Vector3 X { get; set; }
}

public static class Mathf
{
    public const float Pi = MathF.PI;

    public static float Abs(float s) => Math.Abs(s);
}

public struct Color
{
    public float R;
    public float G;
    public float B;
    public float A;

    public Color(float r, float g, float b, float a = 1f)
    {
        R = r;
        G = g;
        B = b;
        A = a;
    }

    /// <summary>
    /// "rrggbbaa" in lower-case hex, or "rrggbb" without alpha.
    /// </summary>
    public string ToHtml(bool includeAlpha = true)
    {
        var html = ToHex(R) + ToHex(G) + ToHex(B);
        return includeAlpha ? html + ToHex(A) : html;
    }

    private static string ToHex(float channel) => ((byte)MathF.Round(Math.Clamp(channel * 255f, 0f, 255f))).ToString("x2");
}

public static class Colors
{
    public static Color Orange => new(1f, 0.64705884f, 0f);
    public static Color Yellow => new(1f, 1f, 0f);
}
