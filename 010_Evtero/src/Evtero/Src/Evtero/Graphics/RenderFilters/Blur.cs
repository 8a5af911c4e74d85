/*
 * Blur sets up a blur pass along one axis. Begin builds program defines from the radius, the alpha
 * mode of the texture in slot 0 and the texture function. It gets the matching program through the
 * base class cache and gives it a per-texel step and the color parameters. End unbinds the
 * program, so each Begin needs a matching End.
 */
using System;

namespace Evtero.Graphics.RenderFilters
{
	public class Blur : Effect, IBlur
	{
		private int _radius;

		private float _radiusMultiplier = 1f;

		private BlurColorParameters _params;

		public readonly int MaxBlurRadius;

		public int Radius
		{
			get
			{
				return _radius;
			}
			set
			{
				// Clamps the value into 0..MaxBlurRadius. With a maximum of 7, setting 10 stores 7
				// and setting -2 stores 0.
				_radius = ((value > MaxBlurRadius) ? MaxBlurRadius : ((value >= 0) ? value : 0));
			}
		}

		public float RadiusMultiplier
		{
			get
			{
				return _radiusMultiplier;
			}
			set
			{
				// A negative multiplier becomes 0, which gives a zero blur step in Begin.
				_radiusMultiplier = ((value > 0f) ? value : 0f);
			}
		}

		public float Strength
		{
			get
			{
				return _params.AlphaMultiplier;
			}
			set
			{
				_params.AlphaMultiplier = value;
			}
		}

		public BlurMode Mode { get; set; }

		public TextureFunction Function { get; set; }

		public Color Color
		{
			get
			{
				return _params.Color;
			}
			set
			{
				_params.Color = value;
			}
		}

		public Blur(RenderSupport renderSupport)
			: base(renderSupport, new Type[1]
			{
				typeof(IBlur)
			})
		{
			MaxBlurRadius = 7;
			// The limit is 7 unless the device reports the DirectX API, where it is 6. The
			// constructor then starts at the largest radius.
			if (Device.Info.RenderingApi == RenderingApi.DirectX)
			{
				MaxBlurRadius = 6;
			}
			Radius = MaxBlurRadius;
			Mode = BlurMode.Vertical;
			Strength = 1f;
		}

		public override void Begin()
		{
			// Radius sets that many low bits. Radius 3 gives (1<<3)-1 = 7, which is bits 0–2, and
			// radius 0 sets none. The clamp on Radius keeps the shift small.
			BlurProgramDefines blurProgramDefines = (BlurProgramDefines)((1L << Radius) - 1);
			if (Device.Textures[0].PremultipliedAlpha)
			{
				blurProgramDefines |= BlurProgramDefines.PremultAlpha;
			}
			if (Function == TextureFunction.Replace)
			{
				blurProgramDefines |= BlurProgramDefines.Replace;
			}
			IBlurProgram program = GetProgram<IBlurProgram>((ulong)blurProgramDefines);
			Device.Program = program;
			Texture2D texture2D = Device.Textures[0] as Texture2D;
			// The step is one texel times RadiusMultiplier along the chosen axis. A 256-wide
			// texture with multiplier 2 gives (2/256, 0) in Horizontal mode.
			program.BlurSize = ((Mode == BlurMode.Horizontal) ? new Vector2D(1f / (float)texture2D._width * RadiusMultiplier, 0f) : new Vector2D(0f, 1f / (float)texture2D._height * RadiusMultiplier));
			program.ColorParameters = _params;
		}

		public override void End()
		{
			Device.Program = null;
		}

		public override bool Equals(Effect other)
		{
			Blur blur = other as Blur;
			if (blur != null)
			{
				if (blur.Radius == Radius && blur.Mode == Mode && blur.Function == Function && blur.RadiusMultiplier == RadiusMultiplier && blur.Strength == Strength)
				{
					return blur.Color.Equals(Color);
				}
				return false;
			}
			return false;
		}
	}
}
