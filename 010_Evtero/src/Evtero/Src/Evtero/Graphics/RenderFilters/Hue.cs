/*
 * Hue binds a program chosen from the slot-0 texture defines and passes it HueAngle, which starts
 * at 0. End unbinds the program. Three static helpers fill a nine-entry array with a hue-rotation
 * and saturation matrix, each using a different set of weights.
 */
using System;

namespace Evtero.Graphics.RenderFilters
{
	public class Hue : Effect, IHue
	{
		public float HueAngle { get; set; }

		public Hue(RenderSupport renderSupport)
			: base(renderSupport, new Type[1]
			{
				typeof(IHue)
			})
		{
			HueAngle = 0f;
		}

		/// <summary>
		/// mtx must hold at least nine floats. Entries 0–2 carry the first weight, 3–5 the second
		/// and 6–8 the third. The hue is in degrees and is negated before conversion. At hue 0 and
		/// saturation 1, cos is 1 and sin is 0, so entries 0, 4 and 8 become 1 and all others 0,
		/// the identity. At saturation 0 each entry is just its weight, such as 0.299 in entries
		/// 0–2.
		/// </summary>
		public static void CreateHueTransformYiqColorSpace(float[] mtx, float hue, float saturation)
		{
			float angle = MathHelper.ToRadians(0f - hue);
			float scaledCos = (float)Math.Cos(angle) * saturation;
			float scaledSin = (float)Math.Sin(angle) * saturation;
			mtx[0] = 0.299f + 0.701f * scaledCos + 0.168f * scaledSin;
			mtx[1] = 0.299f - 0.299f * scaledCos - 0.328f * scaledSin;
			mtx[2] = 0.299f - 0.299f * scaledCos + 1.25f * scaledSin;
			mtx[3] = 0.587f - 0.587f * scaledCos + 0.33f * scaledSin;
			mtx[4] = 0.587f + 0.413f * scaledCos + 0.035f * scaledSin;
			mtx[5] = 0.587f - 0.587f * scaledCos - 1.05f * scaledSin;
			mtx[6] = 0.114f - 0.114f * scaledCos - 0.497f * scaledSin;
			mtx[7] = 0.114f - 0.114f * scaledCos + 0.292f * scaledSin;
			mtx[8] = 0.114f + 0.886f * scaledCos - 0.203f * scaledSin;
		}

		/// <summary>
		/// Same layout with weights 0.213, 0.715 and 0.072. Hue 0 with saturation 1 again gives the
		/// identity, since entry 0 is 0.213 + 0.787 = 1.
		/// </summary>
		public static void CreateHueTransformYPbPrColorSpace(float[] mtx, float hue, float saturation)
		{
			float angle = MathHelper.ToRadians(0f - hue);
			float scaledCos = (float)Math.Cos(angle) * saturation;
			float scaledSin = (float)Math.Sin(angle) * saturation;
			mtx[0] = 0.213f + 0.787f * scaledCos + 0.181f * scaledSin;
			mtx[1] = 0.213f - 0.213f * scaledCos - 0.147f * scaledSin;
			mtx[2] = 0.213f - 0.213f * scaledCos + 0.928f * scaledSin;
			mtx[3] = 0.715f - 0.715f * scaledCos + 0.606f * scaledSin;
			mtx[4] = 0.715f + 0.285f * scaledCos - 0.095f * scaledSin;
			mtx[5] = 0.715f - 0.715f * scaledCos - 0.843f * scaledSin;
			mtx[6] = 0.072f - 0.072f * scaledCos - 0.788f * scaledSin;
			mtx[7] = 0.072f - 0.072f * scaledCos + 0.243f * scaledSin;
			mtx[8] = 0.072f + 0.928f * scaledCos - 0.085f * scaledSin;
		}

		/// <summary>
		/// Same layout, but each entry has its own weight. The diagonal still sums to 1 at hue 0
		/// and saturation 1: 0.21296 + 0.78704 in entry 0 and 0.715012 + 0.284988 in entry 4.
		/// </summary>
		public static void CreateHueTransformFlashColorSpace(float[] mtx, float hue, float saturation)
		{
			float angle = MathHelper.ToRadians(0f - hue);
			float scaledCos = (float)Math.Cos(angle) * saturation;
			float scaledSin = (float)Math.Sin(angle) * saturation;
			mtx[0] = 0.21296f + 0.78704f * scaledCos + 0.21294765f * scaledSin;
			mtx[1] = 0.21303949f - 0.21303949f * scaledCos - 0.14297277f * scaledSin;
			mtx[2] = 0.21285541f - 0.21285541f * scaledCos + 0.78692025f * scaledSin;
			mtx[3] = 0.7148965f - 0.7148965f * scaledCos + 0.71495414f * scaledSin;
			mtx[4] = 0.715012f + 0.284988f * scaledCos - 0.13999861f * scaledSin;
			mtx[5] = 0.7151793f - 0.7151793f * scaledCos - 0.71488136f * scaledSin;
			mtx[6] = 0.07218747f - 0.07218747f * scaledCos - 0.9278895f * scaledSin;
			mtx[7] = 0.07194794f - 0.07194794f * scaledCos + 0.28297114f * scaledSin;
			mtx[8] = 0.0719647f + 0.9280353f * scaledCos - 0.072038926f * scaledSin;
		}

		public override void Begin()
		{
			ProgramDefines textureDefines = AbstractProgram.GetTextureDefines(Device.Textures[0]);
			IHueProgram hueProgram = GetProgram<IHueProgram>((ulong)textureDefines);
			Device.Program = hueProgram;
			hueProgram.Hue = HueAngle;
		}

		public override void End()
		{
			Device.Program = null;
		}

		public override bool Equals(Effect other)
		{
			Hue hue = other as Hue;
			return hue != null && hue.HueAngle == HueAngle;
		}
	}
}
