/*
 * Base for particle emitters: a bag of emission settings with per-setting variances, plus a hookup
 * to a frame pulse that drives Update each frame. Subclasses supply particle storage, activity
 * state, Begin and the per-frame update. Assigning FramePulse detaches the old subscription and
 * attaches a new one, so only one pulse drives the system at a time.
 */
using System;
using System.Collections.Generic;

namespace Evtero.Particles
{
    public abstract class AbstractParticleSystem
    {
        private IFramePulse _framePulse;
        private Action<float> _pulseHandler;

        protected AbstractParticleSystem()
        {
            // Duration starts at -1 rather than 0, and the emitter transform starts at identity.
            Duration = -1f;
            WorldEmitterTransform = Matrix2D.Identity;
        }

        public IFramePulse FramePulse
        {
            get { return _framePulse; }
            set
            {
                // Re-assigning the same pulse returns early so the handler is not subscribed
                // twice.
                if (ReferenceEquals(_framePulse, value))
                    return;

                if (_framePulse != null && _pulseHandler != null)
                    _framePulse.FramePulsate -= _pulseHandler;

                _framePulse = value;
                // Clearing the handler before resubscribing means a null pulse leaves the system
                // with no subscription.
                _pulseHandler = null;

                if (_framePulse != null)
                {
                    // The handler is built by WeakEventHandler.Make from the pulse, this system, a
                    // callback converting milliseconds to seconds (16 ms becomes 0.016 s), and an
                    // action that unsubscribes it.
                    _pulseHandler = WeakEventHandler.Make<IFramePulse, AbstractParticleSystem, float>(
                        _framePulse, this, (system, milliseconds) => system.Update(milliseconds / 1000f),
                        (pulse, handler) => pulse.FramePulsate -= handler);
                    _framePulse.FramePulsate += _pulseHandler;
                }
            }
        }

        public uint MaxParticlesCount { get; set; }

        public float Duration { get; set; }

        public float EmissionRate { get; set; }

        public Vector2D EmitterPosition { get; set; }
        public Vector2D PositionVariance { get; set; }

        public float Angle { get; set; }
        public float AngleVariance { get; set; }

        public float LifeTime { get; set; }
        public float LifeTimeVariance { get; set; }

        public Vector2D Gravity { get; set; }

        public float StartRotate { get; set; }
        public float StartRotateVariance { get; set; }
        public float EndRotate { get; set; }
        public float EndRotateVariance { get; set; }

        public float Speed { get; set; }
        public float SpeedVariance { get; set; }

        public float TangentialAccel { get; set; }
        public float TangentialAccelVariance { get; set; }
        public float RadialAccel { get; set; }
        public float RadialAccelVariance { get; set; }

        public float StartSize { get; set; }
        public float StartSizeVariance { get; set; }
        public float EndSize { get; set; }
        public float EndSizeVariance { get; set; }

        public ColorF StartColor { get; set; }
        public ColorF StartColorVariance { get; set; }
        public ColorF EndColor { get; set; }
        public ColorF EndColorVariance { get; set; }

        public float StartFrame { get; set; }
        public float StartFrameVariance { get; set; }
        public float FrameSpeed { get; set; }
        public float FrameSpeedVariance { get; set; }

        public Vector2D WorldEmitterPosition { get; set; }

        public Matrix2D WorldEmitterTransform { get; set; }

        public abstract bool IsActive { get; }

        public abstract IReadOnlyList<Particle> Particles { get; }

        public abstract void Begin();

        public abstract void Update(float seconds);
    }
}
