using Evtero.Graphics;
using Evtero.JSON;

namespace Evtero.Content
{
	// JSON names chosen: no file of the sources gives them
	public class TileDescription : SpriteSceneObjectDescription
	{
		[JSONValue(Name = "horizontalAlignment")]
		public HAlignment HorizontalAlignment;
		[JSONValue(Name = "verticalAlignment")]
		public VAlignment VerticalAlignment;
	}
}
