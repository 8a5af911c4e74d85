namespace Evtero.Particles
{
    /// <summary>
    /// One live particle of a particle system: where it is (relative to the emitter's world place when it was
    /// emitted), how it moves, and its colour, size, rotation and sprite frame, each with its change per second.
    /// </summary>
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

        /// <summary>The particle's place in the emitter's reference space.</summary>
        public Vector2D WorldPosition
        {
            get { return Origin + Position; }
        }
    }
}
