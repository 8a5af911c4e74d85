/*
 * Maps an IMultiTexture effect's second to fourth textures onto shader program defines and texture
 * units. MultitexturingDefines sets a texturing define for each non-null extra texture, plus a
 * modulate or add define chosen by that texture's function. SetMultitextureUnits binds textures to
 * units 5, 6 and 7 for the texturing bits present in the defines it is given.
 * ClearMultitextureUnits unbinds all three units.
 */
namespace Evtero.Graphics.RenderFilters
{
	public static class MultiTextureExt
	{
		private const int SecondUnit = 5;

		private const int ThirdUnit = 6;

		private const int FourthUnit = 7;

		public static ProgramDefines MultitexturingDefines(IMultiTexture effect, ProgramDefines programDefines)
		{
			ProgramDefines defines = ProgramDefines.None;
			if (effect.SecondTexture != null)
			{
				// For example, a second texture with the Add function gives Texturing2 |
				// Color1Add.
				defines |= ProgramDefines.Texturing2 | FunctionDefines(effect.SecondTextureFunction, ProgramDefines.Color1Modulate, ProgramDefines.Color1Add);
			}
			if (effect.ThirdTexture != null)
			{
				defines |= ProgramDefines.Texturing3 | FunctionDefines(effect.ThirdTextureFunction, ProgramDefines.Color2Modulate, ProgramDefines.Color2Add);
			}
			if (effect.FourthTexture != null)
			{
				defines |= ProgramDefines.Texturing4 | FunctionDefines(effect.FourthTextureFunction, ProgramDefines.Color3Modulate, ProgramDefines.Color3Add);
			}
			return defines;
		}

		public static void SetMultitextureUnits(IMultiTexture effect, ProgramDefines programDefines, IGraphicsDevice device)
		{
			// Units are bound from the defines passed in, not from the textures, so pass the
			// defines computed for this same effect.
			if ((programDefines & ProgramDefines.Texturing2) != 0)
			{
				device.Textures[SecondUnit] = effect.SecondTexture;
			}
			if ((programDefines & ProgramDefines.Texturing3) != 0)
			{
				device.Textures[ThirdUnit] = effect.ThirdTexture;
			}
			if ((programDefines & ProgramDefines.Texturing4) != 0)
			{
				device.Textures[FourthUnit] = effect.FourthTexture;
			}
		}

		public static void ClearMultitextureUnits(IGraphicsDevice device)
		{
			device.Textures[SecondUnit] = null;
			device.Textures[ThirdUnit] = null;
			device.Textures[FourthUnit] = null;
		}

		private static ProgramDefines FunctionDefines(TextureFunction function, ProgramDefines modulate, ProgramDefines add)
		{
			switch (function)
			{
			case TextureFunction.Modulate:
				return modulate;
			case TextureFunction.Add:
				return add;
			// Any other function adds no blend define, leaving only the texturing bit.
			default:
				return ProgramDefines.None;
			}
		}
	}
}
