/*
 * Chooses the effect type for a video and binds a decoded frame's planes to an effect.
 */
using System;
using Evtero.Graphics;

namespace Evtero.Video
{
	public interface IVideoFrameEffectBinder
	{
		Type Description2EffectType(VideoDescription description);

		void SetupEffect(Effect effect, VideoFrame frame);
	}
}
