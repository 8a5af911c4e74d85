using Evtero.Graphics;

namespace Evtero.Particles
{
	/// <summary>
	/// Settings for a particle effect as plain settable properties with no logic, including a
	/// texture name, emission, motion, color, size and rotation values with variances, and source
	/// and destination blend factors. Unset properties keep their defaults, zero or null.
	/// </summary>
	public class ParticleResource
	{
		public string Texture { get; set; }

		public int MaxParticles { get; set; }

		public float Duration { get; set; }

		public Vector2D SourcePosition { get; set; }

		public Vector2D SourcePositionVariance { get; set; }

		public float Angle { get; set; }

		public float AngleVariance { get; set; }

		public float Speed { get; set; }

		public float SpeedVariance { get; set; }

		public float LifeSpan { get; set; }

		public float LifeSpanVariance { get; set; }

		public Vector2D Gravity { get; set; }

		public float RadialAcceleration { get; set; }

		public float RadialAccelVariance { get; set; }

		public float TangentialAcceleration { get; set; }

		public float TangentialAccelVariance { get; set; }

		public ColorF StartColor { get; set; }

		public ColorF StartColorVariance { get; set; }

		public ColorF FinishColor { get; set; }

		public ColorF FinishColorVariance { get; set; }

		public float StartParticleSize { get; set; }

		public float StartParticleSizeVariance { get; set; }

		public float FinishParticleSize { get; set; }

		public float FinishParticleSizeVariance { get; set; }

		public float RotationStart { get; set; }

		public float RotationStartVariance { get; set; }

		public float RotationEnd { get; set; }

		public float RotationEndVariance { get; set; }

		public BlendFactor BlendFuncSource { get; set; }

		public BlendFactor BlendFuncDestination { get; set; }
	}
}
