/*
 * JSON-mapped description of one sprite frame: its name, source rectangle, offset, size and an
 * optional nine-patch rectangle.
 */
using Evtero.JSON;

namespace Evtero.Content
{
	// JSON names chosen: no file of the sources gives them
	public class SpriteFrameDescription
	{
		[JSONValue(Name = "name")]
		public string Name;
		[JSONValue(Name = "sourceRect")]
		public RectangleDescription SourceRectangle;
		[JSONValue(Name = "offset")]
		public PointDescription Offset;
		[JSONValue(Name = "size")]
		public SizeDescription Dimension;
		[JSONValue(Name = "ninePatch")]
		public RectangleDescription NinePatch;

		/// <summary>
		/// NinePatch alone stays null, which GetFromDescription reads as having no nine-patch.
		/// </summary>
		public SpriteFrameDescription()
		{
			SourceRectangle = new RectangleDescription();
			Offset = new PointDescription();
			Dimension = new SizeDescription();
		}
	}
}
