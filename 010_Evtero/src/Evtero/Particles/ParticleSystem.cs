/*
 * Runs a pooled 2D particle emitter. Begin returns live particles to the pool, resets the timers
 * and starts emission. While active, Update emits particles from accumulated time; whether active
 * or not, it then ages, moves and retires every live particle. Emit draws each particle's start
 * values and per-second deltas from the settings plus random variance, and Step integrates those
 * deltas. Retired particles are pushed onto a stack and popped before a new Particle is allocated.
 */
using System;
using System.Collections.Generic;

namespace Evtero.Particles
{
    public class ParticleSystem : AbstractParticleSystem
    {
        private const float DegreesToRadians = (float)(Math.PI / 180.0);

        private readonly Random _random;
        private readonly List<Particle> _particles = new List<Particle>();
        /// <summary>
        /// Holds expired particles and those cleared by Begin. Emit reassigns every field that Step
        /// reads, so a reused particle carries no stale motion or color.
        /// </summary>
        private readonly Stack<Particle> _pool = new Stack<Particle>();
        /// <summary>
        /// Seconds accumulated toward the next emission; each emission spends one 1/EmissionRate
        /// interval.
        /// </summary>
        private float _emitCounter;
        private float _elapsed;
        private bool _active;

        public ParticleSystem(Random random, IFramePulse framePulse)
        {
            _random = random ?? new Random();
            FramePulse = framePulse;
        }

        public override bool IsActive
        {
            get { return _active; }
        }

        public override IReadOnlyList<Particle> Particles
        {
            get { return _particles; }
        }

        public override void Begin()
        {
            foreach (var particle in _particles)
                _pool.Push(particle);
            _particles.Clear();

            _emitCounter = 0;
            _elapsed = 0;
            _active = true;
        }

        public override void Update(float seconds)
        {
            // A zero or negative step does nothing, so timers and lifetimes never run backwards.
            if (seconds <= 0)
                return;

            if (_active)
            {
                if (EmissionRate > 0)
                {
                    var rate = 1.0f / EmissionRate;
                    _emitCounter += seconds;
                    // Example: EmissionRate 10 gives a rate of 0.1. A 0.25 s step makes the
                    // counter 0.25, emits at 0.25 and at 0.15, and keeps 0.05 for the next call.
                    while (_particles.Count < MaxParticlesCount && _emitCounter > rate)
                    {
                        Emit();
                        _emitCounter -= rate;
                    }
                    // At the cap the leftover time is dropped, so freed slots don't cause a burst
                    // of catch-up emissions.
                    if (_particles.Count >= MaxParticlesCount)
                        _emitCounter = 0;
                }

                _elapsed += seconds;
                // A negative Duration emits forever. Otherwise emission stops once elapsed time
                // reaches Duration, while existing particles keep updating below.
                if (Duration >= 0 && _elapsed >= Duration)
                    _active = false;
            }

            // Walking backwards lets RemoveAt run without skipping a particle. Particles emitted
            // earlier in this same call are also aged and stepped here.
            for (var i = _particles.Count - 1; i >= 0; i--)
            {
                var particle = _particles[i];
                particle.TimeToLive -= seconds;
                if (particle.TimeToLive <= 0)
                {
                    _particles.RemoveAt(i);
                    _pool.Push(particle);
                    continue;
                }

                Step(particle, seconds);
            }
        }

        private void Step(Particle particle, float seconds)
        {
            var radial = Vector2D.Zero;
            // A particle exactly at (0,0) gets no radial or tangential acceleration, instead of
            // normalizing a zero vector.
            if (particle.Position.X != 0 || particle.Position.Y != 0)
            {
                radial = particle.Position;
                radial.Normalize();
            }
            // Radial rotated 90 degrees counterclockwise, e.g. radial (1,0) gives tangential
            // (0,1).
            var tangential = new Vector2D(-radial.Y, radial.X);

            var acceleration = radial * particle.RadialAccel + tangential * particle.TangentialAccel + Gravity;
            particle.Direction = particle.Direction + acceleration * seconds;
            particle.Position = particle.Position + particle.Direction * seconds;

            particle.Color = particle.Color + ColorF.Multiply(particle.DeltaColor, seconds);
            // The linear size change can pass below zero when a step runs past the end of life, so
            // size is clamped at zero.
            particle.Size = Math.Max(0, particle.Size + particle.DeltaSize * seconds);
            particle.Rotation += particle.DeltaRotation * seconds;
            particle.Frame += particle.FrameSpeed * seconds;
        }

        private void Emit()
        {
            var particle = _pool.Count > 0 ? _pool.Pop() : new Particle();
            var transform = WorldEmitterTransform;

            // Life is at least 0.001 s because every delta below divides by it.
            var life = Math.Max(0.001f, LifeTime + LifeTimeVariance * NextSigned());
            particle.TimeToLive = life;

            var offset = new Vector2D(
                EmitterPosition.X + PositionVariance.X * NextSigned(),
                EmitterPosition.Y + PositionVariance.Y * NextSigned());
            particle.Origin = WorldEmitterPosition;
            particle.Position = Matrix2D.Multiply(transform, offset);

            var angle = (Angle + AngleVariance * NextSigned()) * DegreesToRadians;
            var speed = Speed + SpeedVariance * NextSigned();
            var direction = new Vector2D((float)Math.Cos(angle) * speed, (float)Math.Sin(angle) * speed);
            particle.Direction = Matrix2D.Multiply(transform, direction);

            particle.RadialAccel = RadialAccel + RadialAccelVariance * NextSigned();
            particle.TangentialAccel = TangentialAccel + TangentialAccelVariance * NextSigned();

            var startColor = Clamp(Vary(StartColor, StartColorVariance));
            var endColor = Clamp(Vary(EndColor, EndColorVariance));
            particle.Color = startColor;
            // Per-second change that reaches the end color at death, e.g. alpha 1 to 0 over 2 s
            // gives -0.5 per second.
            particle.DeltaColor = new ColorF(
                (endColor.R - startColor.R) / life,
                (endColor.G - startColor.G) / life,
                (endColor.B - startColor.B) / life,
                (endColor.A - startColor.A) / life);

            var startSize = Math.Max(0, StartSize + StartSizeVariance * NextSigned());
            var endSize = Math.Max(0, EndSize + EndSizeVariance * NextSigned());
            particle.Size = startSize;
            particle.DeltaSize = (endSize - startSize) / life;

            var startRotate = StartRotate + StartRotateVariance * NextSigned();
            var endRotate = EndRotate + EndRotateVariance * NextSigned();
            particle.Rotation = startRotate;
            particle.DeltaRotation = (endRotate - startRotate) / life;

            particle.Frame = Math.Max(0, StartFrame + StartFrameVariance * NextSigned());
            particle.FrameSpeed = FrameSpeed + FrameSpeedVariance * NextSigned();

            _particles.Add(particle);
        }

        private ColorF Vary(ColorF color, ColorF variance)
        {
            // Each channel gets its own random factor, so hue can shift, not just brightness.
            return new ColorF(
                color.R + variance.R * NextSigned(),
                color.G + variance.G * NextSigned(),
                color.B + variance.B * NextSigned(),
                color.A + variance.A * NextSigned());
        }

        private static ColorF Clamp(ColorF color)
        {
            return new ColorF(Clamp01(color.R), Clamp01(color.G), Clamp01(color.B), Clamp01(color.A));
        }

        private static float Clamp01(float value)
        {
            return value < 0 ? 0 : (value > 1 ? 1 : value);
        }

        private float NextSigned()
        {
            // NextDouble is in [0,1), so the result is in [-1,1). A variance v therefore adds
            // between -v and just under v.
            return (float)(_random.NextDouble() * 2.0 - 1.0);
        }
    }
}
