using System;
using System.Collections.Generic;

namespace Evtero.Particles
{
    /// <summary>
    /// A particle emitter's settings (as a scene's ParticleSceneObject sets them: counts, emission, life, motion,
    /// size, rotation, colour and sprite frames, each value with its variance) and the particles it keeps.
    /// The system steps on the frame pulse it is given; <see cref="Begin"/> starts emitting afresh.
    /// Times are in seconds, angles in degrees, speeds and accelerations in points per second (squared).
    /// </summary>
    public abstract class AbstractParticleSystem
    {
        private IFramePulse _framePulse;
        private Action<float> _pulseHandler;

        protected AbstractParticleSystem()
        {
            Duration = -1f;
            WorldEmitterTransform = Matrix2D.Identity;
        }

        /// <summary>The pulse the system steps on (milliseconds a frame); null stops the stepping.</summary>
        public IFramePulse FramePulse
        {
            get { return _framePulse; }
            set
            {
                if (ReferenceEquals(_framePulse, value))
                    return;

                if (_framePulse != null && _pulseHandler != null)
                    _framePulse.FramePulsate -= _pulseHandler;

                _framePulse = value;
                _pulseHandler = null;

                if (_framePulse != null)
                {
                    _pulseHandler = WeakEventHandler.Make<IFramePulse, AbstractParticleSystem, float>(
                        _framePulse, this, (system, milliseconds) => system.Update(milliseconds / 1000f),
                        (pulse, handler) => pulse.FramePulsate -= handler);
                    _framePulse.FramePulsate += _pulseHandler;
                }
            }
        }

        public uint MaxParticlesCount { get; set; }

        /// <summary>How long the emitter emits, in seconds; -1 for ever.</summary>
        public float Duration { get; set; }

        /// <summary>Particles emitted a second.</summary>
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
        /// <summary>Sprite frames a second.</summary>
        public float FrameSpeed { get; set; }
        public float FrameSpeedVariance { get; set; }

        /// <summary>Where the emitter stands in the renderer's reference space (new particles start there).</summary>
        public Vector2D WorldEmitterPosition { get; set; }

        /// <summary>The emitter's world rotation and scale, applied to new particles' offsets and directions.</summary>
        public Matrix2D WorldEmitterTransform { get; set; }

        /// <summary>Whether the emitter still emits (its duration has not run out since <see cref="Begin"/>).</summary>
        public abstract bool IsActive { get; }

        /// <summary>The live particles.</summary>
        public abstract IReadOnlyList<Particle> Particles { get; }

        /// <summary>Drops the live particles and starts emitting from the beginning of the duration.</summary>
        public abstract void Begin();

        /// <summary>Advances the system by the given seconds: emits, moves and ages its particles.</summary>
        public abstract void Update(float seconds);
    }
}
