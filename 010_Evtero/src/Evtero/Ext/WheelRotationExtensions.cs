/*
 * Spins a scene object or node through three phases: linear acceleration, constant speed and
 * linear braking, ending exactly on a requested angle. The code first computes the distance the
 * given speed would cover, then extends it so the spin lands on the final angle, and works out the
 * peak velocity from that. It then runs an interpolation action whose elapsed time is turned into
 * an angle by a piecewise distance function. The SceneObject and AbstractNode overloads differ
 * only in which angle property they read and write.
 */
using System;
using System.Threading.Tasks;
using Evtero.Actions;
using Evtero.Scene;
using Evtero.Scene.V3;

namespace Evtero.Ext
{
    public static class WheelRotationExtensions
    {
        public static Task Rotate(this SceneObject obj, float accelDuration, float rotationDuration, float brakingDuration,
            float speed, float finalAngle, bool counterClockwise = false)
        {
            return Rotate(obj, () => obj.Model.Angle, angle => obj.Model.Angle = angle,
                accelDuration, rotationDuration, brakingDuration, speed, finalAngle, counterClockwise);
        }

        public static Task Rotate(this AbstractNode node, float accelDuration, float rotationDuration, float brakingDuration,
            float speed, float finalAngle, bool counterClockwise = false)
        {
            return Rotate(node, () => node.TransformModel.Angle, angle => node.TransformModel.Angle = angle,
                accelDuration, rotationDuration, brakingDuration, speed, finalAngle, counterClockwise);
        }

        public static Task RotateAsync(this AbstractNode node, float accelDuration, float rotationDuration, float brakingDuration,
            float speed, float finalAngle, bool counterClockwise = false)
        {
            return node.Rotate(accelDuration, rotationDuration, brakingDuration, speed, finalAngle, counterClockwise);
        }

        private static Task Rotate(GameComponent host, Func<float> getAngle, Action<float> setAngle, float accelDuration,
            float rotationDuration, float brakingDuration, float speed, float finalAngle, bool counterClockwise)
        {
            // Counter-clockwise turning negates both the measured distance to the target and the
            // offset that is applied, so the spin still lands on the target.
            var direction = counterClockwise ? -1f : 1f;
            var startAngle = getAngle();
            var total = accelDuration + rotationDuration + brakingDuration;
            // This is the distance covered at velocity 1, since each ramp averages half speed.
            // Accel 500, rotation 1000 and braking 1000 give 250 + 1000 + 500 = 1750.
            var unitDistance = accelDuration / 2 + rotationDuration + brakingDuration / 2;

            var nominal = speed * unitDistance;
            // toTarget is the extra 0 to 360 degrees needed for the spin to end on finalAngle.
            // With start 0, final angle 90, speed 0.2 and unit distance 1750, nominal is 350 and
            // toTarget is Mod(90 - 350) = 100. The total distance is then 450, which matches 90
            // degrees.
            var toTarget = Mod(direction * (finalAngle - startAngle) - nominal, 360f);
            var distance = nominal + toTarget;
            // When every duration is zero, velocity is set to 0 instead of dividing by zero.
            var velocity = unitDistance > 0 ? distance / unitDistance : 0f;

            var action = new InterpolateAction<float>()
                .WithParameters(total, 0f, total, (start, end, t) => start + (end - start) * t);
            action.ValueChange += elapsed =>
            {
                // The last step sets finalAngle wrapped into the 0 to 360 range, instead of the
                // start angle plus a distance that may be larger than 360.
                setAngle(elapsed >= total
                    ? Mod(finalAngle, 360f)
                    : startAngle + direction * Covered(elapsed, velocity, accelDuration, rotationDuration, brakingDuration));
            };
            return host.StartActionAsync(action);
        }

        public static Task RotateAsync(this SceneObject obj, float accelDuration, float rotationDuration, float brakingDuration,
            float speed, float finalAngle, bool counterClockwise = false)
        {
            return obj.Rotate(accelDuration, rotationDuration, brakingDuration, speed, finalAngle, counterClockwise);
        }

        private static float Covered(float elapsed, float velocity, float accel, float rotation, float braking)
        {
            // During acceleration the distance is v·t²/(2a). At t = a this gives v·a/2, which
            // matches the start of the constant phase.
            if (elapsed < accel)
                return velocity * elapsed * elapsed / (2 * accel);
            var covered = velocity * accel / 2;
            if (elapsed < accel + rotation)
                return covered + velocity * (elapsed - accel);
            covered += velocity * rotation;
            var braked = Math.Min(elapsed - accel - rotation, braking);
            // During braking the distance is v·t − v·t²/(2b), with t capped at b. A full brake
            // adds v·b/2, so the total equals velocity times unitDistance, which is the planned
            // distance.
            return braking > 0 ? covered + velocity * braked - velocity * braked * braked / (2 * braking) : covered;
        }

        private static float Mod(float value, float modulus)
        {
            // C#'s % keeps the sign of the value being divided, so negative results are shifted
            // up: Mod(-30, 360) = 330.
            var result = value % modulus;
            return result < 0 ? result + modulus : result;
        }
    }
}
