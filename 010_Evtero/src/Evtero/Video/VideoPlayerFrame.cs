/*
 * Immutable pair of a texture and the rectangle within it that holds the video image.
 */
using Evtero.Graphics;

namespace Evtero.Video
{
	public sealed class VideoPlayerFrame
	{
		public VideoPlayerFrame(Texture2D texture, Rectangle sourceRect)
		{
			Texture = texture;
			SourceRect = sourceRect;
		}

		public Texture2D Texture { get; private set; }

		public Rectangle SourceRect { get; private set; }
	}
}
