using Evtero.Graphics;

namespace Evtero.Video
{
	/// <summary>A frame of a native video player: the texture it is decoded into and the part of it the picture covers.</summary>
	public sealed class VideoPlayerFrame
	{
		public VideoPlayerFrame(Texture2D texture, Rectangle sourceRect)
		{
			Texture = texture;
			SourceRect = sourceRect;
		}

		public Texture2D Texture { get; private set; }

		/// <summary>The picture's rectangle in the texture (a texture may be bigger than the picture).</summary>
		public Rectangle SourceRect { get; private set; }
	}
}
