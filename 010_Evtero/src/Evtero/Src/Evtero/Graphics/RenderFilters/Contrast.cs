/*
 * Contrast binds a program chosen from the slot-0 texture defines and passes it ContrastScale,
 * which starts at 1. End unbinds the program.
 */
using System;

namespace Evtero.Graphics.RenderFilters
{
	public class Contrast : Effect, IContrast
	{
		public float ContrastScale { get; set; }

		public Contrast(RenderSupport renderSupport)
			: base(renderSupport, new Type[1]
			{
				typeof(IContrast)
			})
		{
			ContrastScale = 1f;
		}

		/// <summary>
		/// Returns half of (1 - contrast). Contrast 1 gives 0, contrast 2 gives -0.5 and contrast 0
		/// gives 0.5.
		/// </summary>
		public static float NormalMiddlePoint(float contrast)
		{
			return 0.5f * (1f - contrast);
		}

		/// <summary>
		/// Same shape at a quarter scale: contrast 2 gives -0.25 and contrast 0 gives 0.25.
		/// </summary>
		public static float FlashMiddlePoint(float contrast)
		{
			return 0.25f * (1f - contrast);
		}

		public override void Begin()
		{
			ProgramDefines textureDefines = AbstractProgram.GetTextureDefines(Device.Textures[0]);
			IContrastProgram contrastProgram = GetProgram<IContrastProgram>((ulong)textureDefines);
			Device.Program = contrastProgram;
			contrastProgram.Contrast = ContrastScale;
		}

		public override void End()
		{
			Device.Program = null;
		}

		public override bool Equals(Effect other)
		{
			Contrast contrast = other as Contrast;
			return contrast != null && contrast.ContrastScale == ContrastScale;
		}
	}
}
