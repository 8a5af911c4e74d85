/*
 * Mask binds the default program with the mask define, loads the mask placement into
 * MaskParameters and binds Texture to slot 1. End unbinds the program and clears slot 1, and
 * Equals compares every property.
 */
using System;

namespace Evtero.Graphics.RenderFilters
{
	public class Mask : Effect, IMask
	{
		public bool Invert { get; set; }

		public Texture2D Texture { get; set; }

		public Vector2D Position { get; set; }

		public Vector2D Origin { get; set; }

		public Matrix2D Transform { get; set; }

		public Size Size { get; set; }

		public Rectangle SourceFrame { get; set; }

		public Mask(RenderSupport renderSupport)
			: base(renderSupport, new Type[1]
			{
				typeof(IMask)
			})
		{
			// Identity by default, so the inversion in Begin also gives identity when no transform
			// is set.
			Transform = Matrix2D.Identity;
		}

		public override void Begin()
		{
			ProgramDefines programDefines = ProgramDefines.Mask;
			programDefines |= AbstractProgram.GetTextureDefines(Device.Textures[0]);
			if (Invert)
			{
				programDefines |= ProgramDefines.MaskInvert;
			}
			IDefaultProgram program = GetProgram<IDefaultProgram>((ulong)programDefines);
			Device.Program = program;
			MaskParameters maskParameters = default(MaskParameters);
			// Without a texture, both texture-coordinate fields keep their defaults.
			if (Texture != null)
			{
				// Maps SourceFrame into normalized texture space: with an inverse width of 1/256,
				// X = 32 gives 0.125. The scale divides the frame's normalized width by the drawn
				// Size, so Width 64 over Size.Width 128 gives 0.25 / 128. A zero Size component
				// makes the division infinite or NaN.
				maskParameters.MaskTexCoord = new Vector2D((float)SourceFrame.X * Texture._inverseWidth, (float)SourceFrame.Y * Texture._inverseHeight);
				maskParameters.MaskTexCoordScale = new Vector2D((float)SourceFrame.Width * Texture._inverseWidth / (float)Size.Width, (float)SourceFrame.Height * Texture._inverseHeight / (float)Size.Height);
			}
			maskParameters.MaskPosition = Position;
			maskParameters.MaskOrigin = Origin;
			maskParameters.MaskMatrix = Matrix2D.Invert(Transform);
			program.MaskParameters = maskParameters;
			// Written even when Texture is null, so slot 1 then holds null.
			Device.Textures[1] = Texture;
		}

		public override void End()
		{
			Device.Program = null;
			Device.Textures[1] = null;
		}

		public override bool Equals(Effect other)
		{
			Mask mask = other as Mask;
			if (mask != null)
			{
				if (mask.Invert == Invert && mask.Texture == Texture && mask.Position.Equals(Position) && mask.Origin.Equals(Origin) && mask.Transform.Equals(Transform) && mask.Size.Equals(Size))
				{
					return mask.SourceFrame.Equals(SourceFrame);
				}
				return false;
			}
			return false;
		}
	}
}
