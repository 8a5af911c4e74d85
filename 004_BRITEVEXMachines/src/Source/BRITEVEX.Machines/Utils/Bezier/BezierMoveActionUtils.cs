/*
 * Computes a Bezier control point from a start point, an end point and a parameter pair. The
 * parameter's X scales the start-to-end distance into a length, and its Y is an angle in degrees
 * added to the start-to-end direction. The control point lies that length away from the start
 * along that angle. Angles exactly on an axis take a separate path, because the general formula
 * relies on the tangent.
 */
using System;
using Evtero;

namespace BRITEVEX.Machines.Utils.Bezier
{
    public static class BezierMoveActionUtils
    {
        /// <summary>
        /// Example: start (0,0), end (10,0), param (0.5, 30): direction 0, distance 10, angle 30,
        /// length 5, which yields about (4.33, 2.5).
        /// </summary>
        public static Vector2D GetMiddlePointsByParams(Vector2D firstPoint, Vector2D endPoint, Vector2D param)
        {
            var firstAngle = CorrectStartAngle(firstPoint, endPoint);
            var middle = Math.Sqrt((endPoint.X - firstPoint.X) * (endPoint.X - firstPoint.X) + (endPoint.Y - firstPoint.Y) * (endPoint.Y - firstPoint.Y));

            var angle = firstAngle + param.Y;

            // Brings sums above 180 back by one turn, e.g. 170 + 30 = 200 becomes -160.
            if (angle > 180) angle -= 360;

            var lenght = middle * param.X;

            return IsMiddleAngleLimited(angle) ? CalculateLimitedMiddlePoint(firstPoint, angle, lenght) : CalculateMiddlePoint(firstPoint, angle, lenght);
        }

        /// <summary>
        /// Returns the start-to-end direction in degrees. Axis-aligned cases are set directly;
        /// otherwise Atan gives a value in -90..90, and the quadrant is corrected below.
        /// </summary>
        private static double CorrectStartAngle(Vector2D firstPoint, Vector2D endPoint)
        {
            double firstAngle;
            if (endPoint.X.Equals(firstPoint.X)) firstAngle = endPoint.Y > firstPoint.Y ? 90 : -90;
            else if (endPoint.Y.Equals(firstPoint.Y)) firstAngle = endPoint.X > firstPoint.X ? 0 : 180;
            else firstAngle = Math.Atan((endPoint.Y - firstPoint.Y) / (endPoint.X - firstPoint.X)) * 180 / Math.PI;

            // Atan gives the same result for opposite directions, so ends left of the start are
            // shifted by 180. From (0,0), end (-1,1) gives atan(-1) = -45, corrected to 135; end
            // (-1,-1) gives 45, corrected to -135.
            if (firstAngle < 0 && endPoint.X < firstPoint.X && firstPoint.Y < endPoint.Y) firstAngle = 180 + firstAngle;
            else if (firstPoint.Y > endPoint.Y && endPoint.X < firstPoint.X) firstAngle -= 180;
            return firstAngle;
        }

        /// <summary>
        /// For an angle of exactly 0, 90, -90 or 180, moves the start by the length along the
        /// matching axis, e.g. start (2,3), angle 90, length 4 gives (2,7).
        /// </summary>
        private static Vector2D CalculateLimitedMiddlePoint(Vector2D firstPoint, double middleAngle, double middleLenght)
        {
            Vector2D middlePoint = new Vector2D(firstPoint.X, firstPoint.Y);

            if (Math.Abs(middleAngle - 90) < Single.Epsilon)
            {
                middlePoint.Y = (float)(firstPoint.Y + middleLenght);
            }
            if (Math.Abs(middleAngle + 90) < Single.Epsilon)
            {
                middlePoint.Y = (float)(firstPoint.Y - middleLenght);
            }
            if (Math.Abs(middleAngle - 180) < Single.Epsilon)
            {
                middlePoint.X = (float)(firstPoint.X - middleLenght);
            }
            if (Math.Abs(middleAngle) < Single.Epsilon)
            {
                middlePoint.X = (float)(firstPoint.X + middleLenght);
            }
            return middlePoint;
        }

        /// <summary>
        /// Finds the two points on the line through the start at this angle whose distance from the
        /// start is the length. From (x - x0)^2 * a = L^2, d works out to 4 * L^2 / a, and the
        /// roots are x0 ± L / sqrt(a).
        /// </summary>
        private static Vector2D CalculateMiddlePoint(Vector2D firstPoint, double middleAngle, double middleLenght)
        {
            var angle = middleAngle * Math.PI / 180;
            var a = 1 + Math.Tan(angle) * Math.Tan(angle);
            var b = firstPoint.X * firstPoint.X - middleLenght * middleLenght / a;
            var d = 4 * firstPoint.X * firstPoint.X - 4 * b;

            var xMiddlePoint1 = (2 * firstPoint.X - Math.Sqrt(d)) / 2;
            var xMiddlePoint2 = (2 * firstPoint.X + Math.Sqrt(d)) / 2;

            // c is the line's intercept, so each y follows from y = tan * x + c.
            var c = firstPoint.Y - Math.Tan(angle) * firstPoint.X;

            var yMiddlePoint1 = Math.Tan(angle) * xMiddlePoint1 + c;
            var yMiddlePoint2 = Math.Tan(angle) * xMiddlePoint2 + c;

            // Angles within -90..90 point toward larger X, so the larger root is taken; for 30
            // degrees in the example above, this gives (4.33, 2.5).
            if (!(middleAngle > 90) && !(middleAngle < -90))
            {
                return new Vector2D((float)xMiddlePoint2, (float)yMiddlePoint2);
            }

            return new Vector2D((float)xMiddlePoint1, (float)yMiddlePoint1);
        }

        /// <summary>
        /// Single.Epsilon is the smallest positive float, so these are effectively exact
        /// comparisons; an angle such as 90.0001 goes through the tangent formula instead.
        /// </summary>
        private static bool IsMiddleAngleLimited(double angle)
        {
            return Math.Abs(angle - 90) < Single.Epsilon || Math.Abs(angle + 90) < Single.Epsilon ||
                   Math.Abs(angle - 180) < Single.Epsilon || Math.Abs(angle) < Single.Epsilon;
        }
    }
}
