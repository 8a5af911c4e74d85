/*
 * Describes one frame inside a texture: the source rectangle it is cut from, its drawing offset
 * and size, an optional nine-patch rectangle and a name, with the reciprocals of width and height
 * cached whenever the size is set.
 */
namespace Evtero.Graphics
{
	public class SpriteFrame
	{
		internal Rectangle sourceRectangle;
		internal Point offset;
		internal Rectangle ninePatch;
		internal int width;
		internal int height;
		internal float inverseWidth;
		internal float inverseHeight;
		internal string name;

		public static SpriteFrame Create(Texture2D texture)
		{
			// Creates a frame that covers the whole texture, at zero offset and with no name.
			return new SpriteFrame(new Rectangle(0, 0, texture._width, texture._height), Point.Zero, new Size(texture._width, texture._height), null);
		}

		/// <summary>
		/// Leaves every field at its default, including zero reciprocals.
		/// </summary>
		public SpriteFrame()
		{
		}

		public SpriteFrame(Rectangle sourceRect, Point offset, Size dimension, string name)
		{
			this.sourceRectangle = sourceRect;
			this.offset = offset;
			Dimension = dimension;
			this.name = name;
		}

		public Rectangle SourceRectangle
		{
			get
			{
				return sourceRectangle;
			}
		}

		public Point Offset
		{
			get
			{
				return offset;
			}
		}

		public int Width
		{
			get
			{
				return width;
			}
		}

		public int Height
		{
			get
			{
				return height;
			}
		}

		public Size Dimension
		{
			get 
			{ 
				return new Size(width, height); 
			}
			internal set
			{
				width = value.Width;
				height = value.Height;
				// The reciprocals are recomputed on each assignment; a width or height of zero
				// makes them positive infinity.
				inverseWidth = 1f / width;
				inverseHeight = 1f/ height;
			}
		}

		public Rectangle NinePatch
		{
			get
			{
				return ninePatch;
			}
			internal set
			{
				ninePatch = value;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}
	}
}
