using Evtero.Graphics;
using Evtero.JSON;

namespace Evtero.Content
{
	/// <summary>A "text" of a scene description: a placeholder showing a text in a font.
	/// "font" and "text" as the buttons name them; the other JSON names value chosen: no file of the first commit gives them.</summary>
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
