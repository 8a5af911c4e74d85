/*
 * YUVConversion binds the default program with YUV texturing added to the slot-0 texture defines.
 * It puts the U and V planes in slots 2 and 3, and A in slot 4 when A is set. End clears those
 * slots and unbinds the program.
 */
using System;

namespace Evtero.Graphics.RenderFilters
{
	public class YUVConversion : Effect, IYUVConversion
	{
		public Texture2D U { get; set; }

		public Texture2D V { get; set; }

		public Texture2D A { get; set; }

		public Vector2D UVTexCoordScale { get; set; }

		public YUVConversion(RenderSupport renderSupport)
			: base(renderSupport, new Type[1]
			{
				typeof(IYUVConversion)
			})
		{
		}

		public override void Begin()
		{
			IndexedItemCollection<Texture> textures = Device.Textures;
			ProgramDefines textureDefines = AbstractProgram.GetTextureDefines(textures[0]);
			textureDefines |= ProgramDefines.YuvTexturing;
			// A non-null A adds the YUV alpha define here and fills slot 4 below, which keeps the
			// define and the bound texture in step.
			if (A != null)
			{
				textureDefines |= ProgramDefines.YuvAlpha;
			}
			IDefaultProgram program = GetProgram<IDefaultProgram>((ulong)textureDefines);
			Device.Program = program;
			if (A != null)
			{
				Device.Textures[4] = A;
			}
			// U and V are written even when null, unlike in Joint.Begin.
			Device.Textures[2] = U;
			Device.Textures[3] = V;
			program.TexFixVector = UVTexCoordScale;
		}

		public override void End()
		{
			Device.Textures[2] = null;
			Device.Textures[3] = null;
			Device.Textures[4] = null;
			Device.Program = null;
		}

		public override bool Equals(Effect other)
		{
			YUVConversion yUVConversion = other as YUVConversion;
			return yUVConversion != null && U == yUVConversion.U && V == yUVConversion.V && A == yUVConversion.A;
		}
	}
}
