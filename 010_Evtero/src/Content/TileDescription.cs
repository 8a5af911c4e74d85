using Evtero.Graphics;
using Evtero.JSON;

namespace Evtero.Content
{
	/// <summary>A "tile" of a scene description: a sprite repeated over the placeholder's size, aligned as given.
	/// JSON names value chosen: no file of the first commit gives them (as PlaceHolderDescription's "position:..Alignment").</summary>
	public class TileDescription : SpriteSceneObjectDescription
	{
		[JSONValue(Name = "horizontalAlignment")]
		public HAlignment HorizontalAlignment;
		[JSONValue(Name = "verticalAlignment")]
		public VAlignment VerticalAlignment;
	}
}
