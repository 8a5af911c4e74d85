using Evtero.Graphics;
using Evtero.JSON;

namespace Evtero.Content
{
	// JSON names but "font" and "text" chosen: no file of the sources gives them
	public class TextSceneObjectDescription : PlaceHolderDescription
	{
		[JSONValue(Name = "font")]
		public string FontName;
		[JSONValue(Name = "text")]
		public string Text;
		[JSONValue(Name = "clip")]
		public bool Clip;
		[JSONValue(Name = "dimensionSource")]
		public DimensionSource DimensionSource;
		[JSONValue(Name = "horizontalAlignment")]
		public HAlignment HorizontalAlignment;
		[JSONValue(Name = "verticalAlignment")]
		public VAlignment VerticalAlignment;
	}
}
