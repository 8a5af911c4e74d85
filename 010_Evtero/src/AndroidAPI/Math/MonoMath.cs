/*
 * Static math helpers: scalar clamping and interpolation, bit tests, angle conversion and 2D point
 * geometry. The float spline functions compute in double and cast back once. Clamp on a rectangle
 * and Square work together in PerformanceCollector, which clamps vertex positions to the screen
 * and sums triangle areas.
 */
using System.Runtime.CompilerServices;

namespace Evtero;

public static class MathHelper
{
    public const float Pi = 3.1415927f;

    public const float Pi2= 1.5707964f;

    public const float Epsilon = 1e-05f;

    /// <summary>
    /// Remainder using a precomputed reciprocal instead of a division: 7, 3 and 1/3 give a product
    /// of 2.33, truncated to 2, so the result is 1. When the product rounds just below a whole
    /// number, truncation is one short and the result equals divisor, which the check subtracts
    /// away.
    /// </summary>
    public static int Mod(int dividend, int divisor, double inverseDivisor)
    {
        var result = dividend - (int)(dividend * inverseDivisor) * divisor;

        if (result >= divisor)
            result -= divisor;

        return result;
    }

    public static float Clamp(float value, float min, float max)
    {
        return (value > max) ? max : (value < min) ? min : value;
    }

    public static int Clamp(int value, int min, int max)
    {
        return (value > max) ? max : (value < min) ? min : value;
    }

    public static Vector2D Clamp(Vector2D value, RectangleF bounds)
    {
        return new Vector2D(
            Clamp(value.X, bounds.X, bounds.X + bounds.Width),
            Clamp(value.Y, bounds.Y, bounds.Y + bounds.Height));
    }

    public static float Distance(float value1, float value2)
    {
        return System.Math.Abs(value1 - value2);
    }

    /// <summary>
    /// amount is not clamped, so values outside 0 to 1 extrapolate past the endpoints.
    /// </summary>
    public static float LinearInterpolation(float value1, float value2, float amount)
    {
        return value1 + (value2 - value1) * amount;
    }
    public static readonly System.Func<float, float, float, float> LinearFloatInterpolationDelegate = LinearInterpolation;

    public static double LinearInterpolation(double value1, double value2, float amount)
    {
        return value1 + (value2 - value1) * amount;
    }

    /// <summary>
    /// Truncates toward zero: 0, 3 and 0.5 give 1.5, returned as 1.
    /// </summary>
    public static int LinearInterpolation(int value1, int value2, float amount)
    {
        return (int)(value1 + (value2 - value1) * amount);
    }

    public static bool LinearInterpolation(bool value1, bool value2, float amount)
    {
        return amount < 0.5f ? value1 : value2;
    }

    /// <summary>
    /// Passes through value2 at amount 0 and value3 at amount 1; value1 and value4 only shape the
    /// slopes at those ends.
    /// </summary>
    public static float CatmullRom(float value1, float value2, float value3, float value4, float amount)
    {
        double amountSquared = amount * amount;
        var amountCubed = amount * amountSquared;
        return (float)(0.5 * (2.0 * value2 + (value3 - value1) * amount +
                              (2.0 * value1 - 5.0 * value2 + 4.0 * value3 - value4) * amountSquared +
                              (3.0 * value2 - value1 - 3.0 * value3 + value4) * amountCubed));
    }

    /// <summary>
    /// Also runs from value2 at amount 0 to value3 at amount 1, where a + b + c + d sums to value3.
    /// </summary>
    public static float CubicInterpolation(float value1, float value2, float value3, float value4, float amount)
    {
        double sq = amount * amount;

        double a = value4 - value3 - value1 + value2; // p(x)
        double b = value1 - value2 - a; // q(x)
        double c = value3 - value1; // r(x)
        double d = value2; // s(x)

        return (float)(a * amount * sq + b * sq + c * amount + d);
    }

    /// <summary>
    /// The tangents bracket the values in the parameter list. h00 and h01 weight value1 and value2
    /// and reach 1 at amount 0 and 1 respectively; h10 and h11 weight the tangents and are zero at
    /// both ends.
    /// </summary>
    public static float HermiteInterpolation(float tangent1, float value1, float value2, float tangent2, float amount)
    {
        double amountSquared = amount * amount;
        var amountCubed = amount * amountSquared;

        var h00 = 2.0 * amountCubed - 3.0 * amountSquared + 1.0;
        var h01 = -2.0 * amountCubed + 3.0 * amountSquared;
        var h10 = amountCubed - 2.0 * amountSquared + amount;
        var h11 = amountCubed - amountSquared;

        return (float)(h00 * value1 + h01 * value2 + h10 * tangent1 + h11 * tangent2);
    }
        
    public static float SquaredBezieInterpolation(float value1, float value2, float value3, float amount)
    {
        double t = amount;
        var tSquared = t * t;
        var oneMinusT = 1f - t;
        var oneMinusTSquared = oneMinusT * oneMinusT;
        return (float)(oneMinusTSquared * value1 + 2f * t * oneMinusT * value2 + tSquared * value3);
    }
        
    public static float CubicBezieInterpolation(float value1, float value2, float value3, float value4, float amount)
    {
        double t = amount;
        var tSquared = t * t;
        var tCubed = tSquared * t;
        var oneMinusT = 1f - t;
        var oneMinusTSquared = oneMinusT * oneMinusT;
        var oneMinusTCubed = oneMinusTSquared * oneMinusT;
        return (float)(oneMinusTCubed * value1 + 3f * t * oneMinusTSquared * value2 + 3f * tSquared * oneMinusT * value3 + tCubed * value4);
    }

    /// <summary>
    /// Each pass clears the lowest set bit, so the loop runs once per set bit: 0b1011 takes three
    /// passes.
    /// </summary>
    public static int BitsCount(uint value)
    {
        int count = 0;
        while (value != 0)
        {
            value &= value - 1;
            count++;
        }
        return count;
    }

    /// <summary>
    /// value &gt; 0 rejects zero, which passes the bit test, and int.MinValue, which has a single
    /// bit set.
    /// </summary>
    public static bool IsPowerOfTwo(int value)
    {
        return value > 0 && (value & (value - 1)) == 0;
    }

    public static float ToDegrees(float radians)
    {
        return (float)(radians * 57.295779513082323);
    }

    public static float ToRadians(float degrees)
    {
        return (float)(degrees * 0.017453292519943295);
    }

    /// <summary>
    /// Truncation makes the result take the sign of a: -7 and 3 give -7 - (-2 × 3) = -1.
    /// </summary>
    public static float Mod(float a, float b)
    {
        return a - (float)System.Math.Truncate(a / b) * b;
    }

    /// <summary>
    /// Radians from this point to another, from Atan2. When X differs by less than Epsilon it
    /// returns ±Pi2 directly: negative when the target has the lower Y, positive otherwise,
    /// including coincident points.
    /// </summary>
    public static float AngleTo(this Vector2D @this, Vector2D to)
    {
        if (System.Math.Abs(to.X - @this.X) < Epsilon)
        {
            if (@this.Y > to.Y)
                return -Pi2;
            return Pi2;
        }
        else
        {
            return System.Convert.ToSingle(System.Math.Atan2(to.Y - @this.Y, to.X - @this.X));
        }
    }

    /// <summary>
    /// Triangle area from side lengths by Heron's formula, with p the half perimeter: sides 3, 4
    /// and 5 give p = 6 and area √(6·3·2·1) = 6.
    /// </summary>
    public static float Square(Vector2D A, Vector2D B, Vector2D C)
    {
        var a = Dist(B, C);
        var b = Dist(A, C);
        var c = Dist(A, B);
        var p = (a + b + c) / 2;
        var S = System.Math.Sqrt(p * (p - a) * (p - b) * (p - c));
        return (float)S;
    }

    public static float Dist(Vector2D pointOne, Vector2D pointTwo)
    {
        var x = pointTwo.X - pointOne.X;
        var y = pointTwo.Y - pointOne.Y;
        return (float)System.Math.Sqrt(x * x + y * y);
    }
}
