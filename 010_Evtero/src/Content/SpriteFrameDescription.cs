using Evtero.JSON;

namespace Evtero.Content
{
	/// <summary>One frame of a JSON sprite frame sheet: the same fields SpriteFramesBinaryProvider reads from the binary sheet
	/// (source rectangle, offset, dimension, name, nine-patch). JSON names value chosen: no file of the first commit gives them.</summary>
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

		public SpriteFrameDescription()
		{
			SourceRectangle = new RectangleDescription();
			Offset = new PointDescription();
			Dimension = new SizeDescription();
		}
	}
}
