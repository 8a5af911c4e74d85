using System;

namespace Evtero;

public class TimeFunctionHelper
{
    private static readonly Func<float, float> Identity = t => t;

    //Returns the one-dimensional cubic bezier on the unit interval
    //whose control values are 0, cp1, cp2 and 1
    public static Func<float, float> GetCubicBezierOnUnitInterval(float cp1, float cp2)
    {
        var a = 3 * cp1 - 3 * cp2 + 1;
        var b = -6 * cp1 + 3 * cp2;
        var c = 3 * cp1;

        return t =>
        {
            //tsq = t squared
            var tsq = t * t;
            //tcb = t cubed
            var tcb = tsq * t;
            return a * tcb + b * tsq + c * t;
        };
    }

    //The general problem does not have a nice solution in Real numbers and is prone to
    //catastrophic cancel and numerical error (i.e. dividing by almost zero etc.) Therefore,
    //this function utilizes what we know about the bezier and does the following strategy
    //a) if the bezier is just a line (a = 0 and b = 0) then the identity function will do
    //b) if the bezier is quadratic (a = 0 and b != 0) then we solve the problem directly
    //   the algorithm is written for numerical stability as apposed to elegance or speed
    //c) if the bezier is cubic (a != 0) a convoluted but numerically stable
    //   solution is attempted however this is slow
    public static Func<float, float> GetInverseCubicBezierOnUnitInterval(float cp1, float cp2)
    {
        var a = 3 * cp1 - 3 * cp2 + 1;
        var b = -6 * cp1 + 3 * cp2;
        var c = 3 * cp1;

        //a = 0: at most quadratic
        if (Math.Abs(a) < 1e-05f)
        {
            //b = 0 AND a = 0 (line): return identity
            if (Math.Abs(b) < 1e-05f) return Identity;

            //a = 0 so quadratic bezier
            var c2 = c * c;
            var b_4 = 4 * b;
            double a_inv = 1 / (2 * b);
            double ac = c / (2 * b);

            return t => (float)(Math.Sqrt(c2 + b_4 * t) * a_inv - ac);
        }

        var b2 = b * b;
        var a2 = a * a;
        var b3 = b2 * b;
        var add_term = 3 * a * c - b2;
        var add_term_over_3a2 = add_term / (3 * a2);

        var res_c0_a = -b / (3 * a);

        //special case of a depressed cubic
        if (Math.Abs(add_term_over_3a2) < 0.001)
        {
            return t =>
            {
                var q_c0 = (2 * b3 - 9 * a * b * c) / (27 * a2 * a);
                var q_c1 = -1 / a;

                var q = q_c0 + q_c1 * t;

                var p = res_c0_a - Math.Sign(q) * (float)Math.Pow(Math.Abs(q), 1.0 / 3.0);

                if (p < 0) return 0;

                if (p > 1) return 1;

                return p;
            };
        }

        if (add_term_over_3a2 > 0)
        {
            var res_c1 = (float)(-2 * Math.Sqrt(add_term_over_3a2 / 3));

            var arc_p1 = (float)Math.Sqrt(3 / add_term_over_3a2);

            var numer = (9 * a * b * c - 2 * b3);
            var denom = (6 * a * add_term);
            var arc_p0 = -numer * arc_p1 / denom;

            arc_p1 *= -9 * a / (2 * add_term);

            return t =>
            {
                var p_in = arc_p0 + arc_p1 * t;
                var p = (float)(res_c1 * Math.Sinh(Math.Log(p_in + Math.Sqrt(p_in * p_in + 1)) / 3)) + res_c0_a;

                //http://math.stackexchange.com/questions/509608/this-expressions-trick-to-avoid-floating-point-error

                if (p < 0) return 0;

                if (p > 1) return 1;

                return p;
            };
        }
        else
        {
            var res_c1 = (float)(2 * Math.Sqrt(-add_term_over_3a2 / 3));

            var arc_p1 = (float)Math.Sqrt(-3 / add_term_over_3a2);

            var numer = (9 * a * b * c - 2 * b3);
            var denom = (6 * a * add_term);
            var arc_p0 = -numer * arc_p1 / denom;

            arc_p1 *= -9 * a / (2 * add_term);

            var d = 9 * cp1 - 9 * cp2 + 3;
            var dNeg = -12 * cp1 + 6 * cp2;
            var discriminant = 3 * cp1;
            var determinant = dNeg * dNeg - 4 * d * discriminant;
            determinant = (float)Math.Sqrt(determinant);
            var a0 = (-dNeg + determinant) / (2 * d);
            var a1 = (-dNeg - determinant) / (2 * d);

            var root_number = -2 / 3.0 * Math.PI;

            if (a0 <= 0 && a1 <= 0)
                root_number = 0;
            else if (a0 >= 1 && a1 >= 1) root_number *= 2;

            return t =>
            {
                var p_in = arc_p0 + arc_p1 * t;

                float p;
                if (p_in < 1 && p_in > -1)
                    p = res_c1 * (float)Math.Cos(Math.Acos(p_in) / 3 + root_number) + res_c0_a;
                else
                    //http://math.stackexchange.com/questions/509608/this-expressions-trick-to-avoid-floating-point-error
                    p = res_c1 * Math.Sign(p_in) *
                        (float)Math.Cosh(Math.Log(Math.Abs(p_in) + Math.Sqrt(p_in * p_in - 1)) / 3) + res_c0_a;

                if (p < 0)
                    return t;

                if (p > 1)
                    return t;

                return p;
            };
        }
    }
}
