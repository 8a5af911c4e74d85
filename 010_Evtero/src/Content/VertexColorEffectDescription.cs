using Evtero.Graphics;
using Evtero.JSON;

namespace Evtero.Content
{
	// JSON name chosen: no file of the sources gives it
	public class VertexColorEffectDescription
	{
		[JSONValue(Name = "textureFunction")]
		public TextureFunction TextureFunction;
	}
}
