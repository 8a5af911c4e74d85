/*
 * Brightness binds a program chosen from the defines of the texture in slot 0 and passes it
 * BrightnessFactor, which starts at 0. End unbinds the program.
 */
using System;

namespace Evtero.Graphics.RenderFilters
{
	public class Brightness : Effect, IBrightness
	{
		public float BrightnessFactor { get; set; }

		public Brightness(RenderSupport renderSupport)
			: base(renderSupport, new Type[1]
			{
				typeof(IBrightness)
			})
		{
			BrightnessFactor = 0f;
		}

		public override bool Equals(Effect other)
		{
			Brightness brightness = other as Brightness;
			return brightness != null && brightness.BrightnessFactor == BrightnessFactor;
		}

		public override void Begin()
		{
			ProgramDefines textureDefines = AbstractProgram.GetTextureDefines(Device.Textures[0]);
			// GetProgram fetches a new program only when these defines differ from the last call
			// or none is held yet.
			IBrightnessProgram brightnessProgram = GetProgram<IBrightnessProgram>((ulong)textureDefines);
			Device.Program = brightnessProgram;
			brightnessProgram.Brightness = BrightnessFactor;
		}

		public override void End()
		{
			Device.Program = null;
		}
	}
}
