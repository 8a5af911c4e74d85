/*
 * ColorModulation binds the default program with coloring enabled and a combine define picked from
 * TextureFunction, and End unbinds it. Two instances are equal when their functions match.
 */
using System;

namespace Evtero.Graphics.RenderFilters
{
	public class ColorModulation : Effect, IColorModulation
	{
		public TextureFunction TextureFunction { get; set; }

		public ColorModulation(RenderSupport renderSupport)
			: base(renderSupport, new Type[1]
			{
				typeof(IColorModulation)
			})
		{
			TextureFunction = TextureFunction.Modulate;
		}

		public override void Begin()
		{
			ProgramDefines textureDefines = AbstractProgram.GetTextureDefines(Device.Textures[0]);
			textureDefines |= ProgramDefines.Coloring;
			// Only Add and Modulate add a combine define. Any other function, such as Replace,
			// leaves just the texture and coloring defines.
			switch (TextureFunction)
			{
			case TextureFunction.Add:
				textureDefines |= ProgramDefines.ColorAdd;
				break;
			case TextureFunction.Modulate:
				textureDefines |= ProgramDefines.ColorModulate;
				break;
			}
			IDefaultProgram program = GetProgram<IDefaultProgram>((ulong)textureDefines);
			Device.Program = program;
		}

		public override void End()
		{
			Device.Program = null;
		}

		public override bool Equals(Effect other)
		{
			ColorModulation colorModulation = other as ColorModulation;
			return colorModulation != null && TextureFunction == colorModulation.TextureFunction;
		}
	}
}
