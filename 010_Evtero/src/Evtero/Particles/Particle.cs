/*
 * Mutable state of one particle as public fields, so a particle system can update it in place.
 * WorldPosition is the one derived value: the origin plus the position, e.g. origin (100, 50) with
 * position (3, -2) gives (103, 48).
 */
namespace Evtero.Particles
{
    public class Particle
    {
        public Vector2D Origin;
        public Vector2D Position;
        public Vector2D Direction;
        public float RadialAccel;
        public float TangentialAccel;

        public ColorF Color;
        public ColorF DeltaColor;

        public float Size;
        public float DeltaSize;

        public float Rotation;
        public float DeltaRotation;

        public float Frame;
        public float FrameSpeed;

        public float TimeToLive;

        public Vector2D WorldPosition
        {
            get { return Origin + Position; }
        }
    }
}
