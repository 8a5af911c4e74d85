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

		public static void CreateHueTransformYiqColorSpace(float[] mtx, float hue, float saturation)
		{
			float num = MathHelper.ToRadians(0f - hue);
			float num2 = (float)Math.Cos(num) * saturation;
			float num3 = (float)Math.Sin(num) * saturation;
			mtx[0] = 0.299f + 0.701f * num2 + 0.168f * num3;
			mtx[1] = 0.299f - 0.299f * num2 - 0.328f * num3;
			mtx[2] = 0.299f - 0.299f * num2 + 1.25f * num3;
			mtx[3] = 0.587f - 0.587f * num2 + 0.33f * num3;
			mtx[4] = 0.587f + 0.413f * num2 + 0.035f * num3;
			mtx[5] = 0.587f - 0.587f * num2 - 1.05f * num3;
			mtx[6] = 0.114f - 0.114f * num2 - 0.497f * num3;
			mtx[7] = 0.114f - 0.114f * num2 + 0.292f * num3;
			mtx[8] = 0.114f + 0.886f * num2 - 0.203f * num3;
		}

		public static void CreateHueTransformYPbPrColorSpace(float[] mtx, float hue, float saturation)
		{
			float num = MathHelper.ToRadians(0f - hue);
			float num2 = (float)Math.Cos(num) * saturation;
			float num3 = (float)Math.Sin(num) * saturation;
			mtx[0] = 0.213f + 0.787f * num2 + 0.181f * num3;
			mtx[1] = 0.213f - 0.213f * num2 - 0.147f * num3;
			mtx[2] = 0.213f - 0.213f * num2 + 0.928f * num3;
			mtx[3] = 0.715f - 0.715f * num2 + 0.606f * num3;
			mtx[4] = 0.715f + 0.285f * num2 - 0.095f * num3;
			mtx[5] = 0.715f - 0.715f * num2 - 0.843f * num3;
			mtx[6] = 0.072f - 0.072f * num2 - 0.788f * num3;
			mtx[7] = 0.072f - 0.072f * num2 + 0.243f * num3;
			mtx[8] = 0.072f + 0.928f * num2 - 0.085f * num3;
		}

		public static void CreateHueTransformFlashColorSpace(float[] mtx, float hue, float saturation)
		{
			float num = MathHelper.ToRadians(0f - hue);
			float num2 = (float)Math.Cos(num) * saturation;
			float num3 = (float)Math.Sin(num) * saturation;
			mtx[0] = 0.21296f + 0.78704f * num2 + 0.21294765f * num3;
			mtx[1] = 0.21303949f - 0.21303949f * num2 - 0.14297277f * num3;
			mtx[2] = 0.21285541f - 0.21285541f * num2 + 0.78692025f * num3;
			mtx[3] = 0.7148965f - 0.7148965f * num2 + 0.71495414f * num3;
			mtx[4] = 0.715012f + 0.284988f * num2 - 0.13999861f * num3;
			mtx[5] = 0.7151793f - 0.7151793f * num2 - 0.71488136f * num3;
			mtx[6] = 0.07218747f - 0.07218747f * num2 - 0.9278895f * num3;
			mtx[7] = 0.07194794f - 0.07194794f * num2 + 0.28297114f * num3;
			mtx[8] = 0.0719647f + 0.9280353f * num2 - 0.072038926f * num3;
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
