/*
 * Draws every particle of a system as a sprite from a frame sheet. Each particle picks its frame
 * from its Frame value, is scaled so the frame's longer side equals the particle size, is rotated
 * about the frame's center and is tinted by its color times the given color. The result tells
 * whether any draw succeeded.
 */
using System;
using Evtero.Graphics;

namespace Evtero.Particles
{
    public class ParticleRenderer
    {
        private const float DegreesToRadians = (float)(Math.PI / 180.0);

        public bool Render(Vector2D referencePosition, ColorF color, AbstractParticleSystem particleSystem,
            SpriteFrameSheet frameSheet, SpriteBatchManager manager)
        {
            // Returns false without drawing when an input is missing or the sheet has no frames,
            // which also keeps the modulo below from dividing by zero.
            if (particleSystem == null || frameSheet == null || manager == null || frameSheet.FrameCount == 0)
                return false;

            var drawn = false;
            var texture = frameSheet.Texture;
            var frameCount = frameSheet.FrameCount;

            foreach (var particle in particleSystem.Particles)
            {
                // Wraps negative frames into range: with 4 frames, Frame -1 gives 3 and Frame 5.7
                // truncates to 5, giving 1.
                var frameIndex = ((int)particle.Frame % frameCount + frameCount) % frameCount;
                var frame = frameSheet[frameIndex];
                var frameSize = Math.Max(frame.Width, frame.Height);
                // Frames without area and particles without size are skipped rather than drawn at
                // zero scale.
                if (frameSize <= 0 || particle.Size <= 0)
                    continue;

                // A particle of size 32 on a 64 by 16 frame gets a scale of 0.5 on both axes,
                // keeping the frame's proportions.
                var scale = particle.Size / frameSize;
                // Rotation and a uniform scale commute, so the multiplication order does not
                // change the result.
                var transform = Matrix2D.Multiply(
                    Matrix2D.CreateRotation(particle.Rotation * DegreesToRadians),
                    Matrix2D.CreateScale(new Vector2D(scale, scale)));
                var origin = new Vector2D(frame.Width * 0.5f, frame.Height * 0.5f);
                var tint = new Color(particle.Color * color);

                // One successful draw is enough for the method to report true.
                if (manager.Draw(texture, referencePosition + particle.WorldPosition, frame.SourceRectangle,
                        origin, transform, tint))
                    drawn = true;
            }

            return drawn;
        }
    }
}
