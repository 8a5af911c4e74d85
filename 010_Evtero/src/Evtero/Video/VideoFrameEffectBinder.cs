/*
 * Default binder: any non-null description maps to the IYUVConversion effect type, and SetupEffect
 * copies a frame's U, V and A planes and chroma coordinate scale onto such an effect, ignoring
 * other effects or a null frame.
 */
using System;
using Evtero.Graphics;

namespace Evtero.Video
{
	public class VideoFrameEffectBinder : IVideoFrameEffectBinder
	{
		public static readonly IVideoFrameEffectBinder DefaultBinder = new VideoFrameEffectBinder();

		public Type Description2EffectType(VideoDescription description)
		{
			return description == null ? null : typeof(IYUVConversion);
		}

		public void SetupEffect(Effect effect, VideoFrame frame)
		{
			var conversion = effect as IYUVConversion;
			if (conversion == null || frame == null)
				return;

			conversion.U = frame.U;
			conversion.V = frame.V;
			conversion.A = frame.A;
			conversion.UVTexCoordScale = frame.UVTexCoordScale;
		}
	}
}
