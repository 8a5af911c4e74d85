/*
 * Drives a particle system by hand through a test frame pulse and checks its particle count,
 * active flag and particle motion against the numbers set on it. Each Beat raises FramePulsate
 * with the elapsed milliseconds. That is the only clock the system sees here, so every assertion
 * follows from the beats alone.
 */
using System;
using Evtero;
using Evtero.Particles;
using Xunit;

namespace Renvatra.Tests.Evtero
{
    public class ParticleSystemTests
    {
        /// <summary>
        /// Frame pulse that the test fires itself. With no subscriber, Beat does nothing.
        /// </summary>
        private class Pulse : IFramePulse
        {
            public event Action<float> FramePulsate;

            public void Beat(float milliseconds)
            {
                FramePulsate?.Invoke(milliseconds);
            }
        }

        [Fact]
        public void EmitsAtItsRateUpToItsMaximumAndStopsWhenItsDurationRunsOut()
        {
            var pulse = new Pulse();
            var system = new ParticleSystem(new Random(1), pulse)
            {
                MaxParticlesCount = 4, EmissionRate = 10, LifeTime = 10, Duration = 2
            };
            system.Begin();

            // 250 ms at 10 per second would be 2.5 particles, and the test expects 2 of them.
            pulse.Beat(250);
            Assert.Equal(2, system.Particles.Count);

            // The extra 800 ms would add more, but MaxParticlesCount holds the count at 4.
            // LifeTime 10 keeps all of them alive.
            pulse.Beat(800);
            Assert.Equal(4, system.Particles.Count);
            Assert.True(system.IsActive);

            // 2050 ms in total passes the Duration of 2, so the system is expected to be inactive.
            pulse.Beat(1000);
            Assert.False(system.IsActive);

            // Beginning again is expected to drop the old particles and make the system active.
            system.Begin();
            Assert.Empty(system.Particles);
            Assert.True(system.IsActive);
        }

        [Fact]
        public void ParticlesFallWithGravityFromTheEmitterAndDieAtTheEndOfTheirLife()
        {
            var pulse = new Pulse();
            var system = new ParticleSystem(new Random(1), pulse)
            {
                MaxParticlesCount = 1, EmissionRate = 10, LifeTime = 1, Gravity = new Vector2D(0, 100),
                StartSize = 8, EndSize = 4
            };
            system.WorldEmitterPosition = new Vector2D(50, 60);
            system.Begin();

            // After 200 ms, a fifth of LifeTime 1, the size is 8 + (4 - 8) * 0.2 = 7.2. Gravity
            // along +Y has moved the particle 4 down from the emitter at 50, 60, and left its X at
            // 50.
            pulse.Beat(200);
            var particle = Assert.Single(system.Particles);
            Assert.Equal(50, particle.WorldPosition.X, 3);
            Assert.Equal(64, particle.WorldPosition.Y, 3);
            Assert.Equal(7.2f, particle.Size, 3);

            // 1100 ms in total is past LifeTime 1, and the test expects the particle gone with
            // none left.
            pulse.Beat(900);
            Assert.Empty(system.Particles);
        }
    }
}
