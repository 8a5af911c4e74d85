/*
 * ColorOffset binds the default program with the color-offset define added to the slot-0 texture
 * defines and loads Color into it. End unbinds the program and Equals compares Color.
 */
using System;

namespace Evtero.Graphics.RenderFilters
{
	public class ColorOffset : Effect, IColorOffset
	{
		/// <summary>
		/// No value is assigned in the constructor, so Color holds its type's default until set.
		/// </summary>
		public ColorF Color { get; set; }

		public ColorOffset(RenderSupport renderSupport)
			: base(renderSupport, new Type[1]
			{
				typeof(IColorOffset)
			})
		{
		}

		public override void Begin()
		{
			ProgramDefines textureDefines = AbstractProgram.GetTextureDefines(Device.Textures[0]);
			textureDefines |= ProgramDefines.ColorOffset;
			IDefaultProgram program = GetProgram<IDefaultProgram>((ulong)textureDefines);
			Device.Program = program;
			program.Color = Color;
		}

		public override void End()
		{
			Device.Program = null;
		}

		public override bool Equals(Effect other)
		{
			ColorOffset colorOffset = other as ColorOffset;
			if (colorOffset != null)
			{
				return Color.Equals(colorOffset.Color);
			}
			return false;
		}
	}
}
