/*
 * Groups a texture with its frames and keeps the texture alive: the constructor takes a reference
 * on it, and disposing releases that reference.
 */
using Evtero.Graphics;

namespace Evtero.Sprite
{
	public class SpriteFrameSheet : GraphicsResource
	{
		internal SpriteFrame[] frameArray;
		internal Texture2D texture;
		internal int frameCount;
		internal double inverseFrameCount;

		public static SpriteFrameSheet Create(Texture2D texture)
		{
			return new SpriteFrameSheet(texture, new SpriteFrame[] { SpriteFrame.Create(texture) });
		}

		public SpriteFrameSheet(Texture2D texture, SpriteFrame[] frameArray)
			: base(texture.GraphicsDevice)
		{
			this.texture = texture;
			this.texture.AddReference();
			this.frameArray = frameArray;
			this.frameCount = frameArray.Length;
			
			// For an empty frame array, inverseFrameCount stays 0 instead of dividing by zero.
			if (frameArray.Length > 0)
			{
				inverseFrameCount = 1d / frameCount;
			}
		}

		public Texture2D Texture
		{
			get
			{
				return texture;
			}
		}

		public int FrameCount
		{
			get
			{
				// Reads the array's length rather than the cached frameCount field.
				return frameArray.Length;
			}
		}

		public SpriteFrame[] FrameArray
		{
			get
			{
				// Returns the internal array itself, as GetFrames does, so changes made through it
				// affect the sheet.
				return frameArray;
			}
		}

		public SpriteFrame[] GetFrames()
		{
			return frameArray;
		}

		public SpriteFrame this[int index]
		{
			get
			{
				return frameArray[index];
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (!IsDisposed)
			{
				if (disposing)
				{
					texture.Release();
				}
			}
			base.Dispose(disposing);
		}
	}
}
