/*
 * Saturation binds a program chosen from the slot-0 texture defines and passes it SaturationScale,
 * which starts at 1. End unbinds the program and Equals compares the scale.
 */
using System;

namespace Evtero.Graphics.RenderFilters
{
	public class Saturation : Effect, ISaturation
	{
		/// <summary>
		/// Red, green and blue weights that sum to 1. The same values start the three groups of the
		/// YIQ matrix in Hue.
		/// </summary>
		public const float RWeight = 0.299f;

		public const float GWeight = 0.587f;

		public const float BWeight = 0.114f;

		public float SaturationScale { get; set; }

		public Saturation(RenderSupport renderSupport)
			: base(renderSupport, new Type[1]
			{
				typeof(ISaturation)
			})
		{
			SaturationScale = 1f;
		}

		public override void Begin()
		{
			ProgramDefines textureDefines = AbstractProgram.GetTextureDefines(Device.Textures[0]);
			ISaturationProgram saturationProgram = GetProgram<ISaturationProgram>((ulong)textureDefines);
			Device.Program = saturationProgram;
			saturationProgram.Saturation = SaturationScale;
		}

		public override void End()
		{
			Device.Program = null;
		}

		public override bool Equals(Effect other)
		{
			Saturation saturation = other as Saturation;
			return saturation != null && saturation.SaturationScale == SaturationScale;
		}
	}
}
