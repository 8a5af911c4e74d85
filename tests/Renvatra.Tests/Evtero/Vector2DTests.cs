/*
 * Checks that Vector2D.Angle gives the direction from one point to another, and that rotating the
 * x axis by that angle turns it onto that direction.
 */
using System;
using Evtero;
using Xunit;

namespace Renvatra.Tests.Evtero
{
    public class Vector2DTests
    {
        [Fact]
        public void Rotating_by_the_angle_between_points_turns_the_x_axis_onto_them()
        {
            var from = new Vector2D(1, 1);
            var to = new Vector2D(1, 4);
            // The points differ by (0, 3), straight up the y axis, so the angle is pi/2.
            float angle = Vector2D.Angle(ref from, ref to);
            var axis = new Vector2D(3, 0);

            // The same vector is input and output, so (3, 0) is rotated in place to (0, 3).
            Vector2D.Rotate(ref axis, angle, ref axis);

            Assert.Equal((float)(Math.PI / 2), angle, 4);
            Assert.Equal(0f, axis.X, 4);
            Assert.Equal(3f, axis.Y, 4);
            Assert.Equal(3f, Vector2D.Distance(from, to), 4);
        }
    }
}
