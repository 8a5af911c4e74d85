using System;
using Evtero.Graphics;

namespace Evtero.Video
{
	/// <summary>
	/// Joins decoded frames to the effect that draws them: which effect interface a video of a description needs
	/// (composed with the object's own effect), and binding a frame's planes to that effect before it is drawn.
	/// </summary>
	public interface IVideoFrameEffectBinder
	{
		Type Description2EffectType(VideoDescription description);

		void SetupEffect(Effect effect, VideoFrame frame);
	}
}
