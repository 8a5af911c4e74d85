using Evtero.Graphics;
using Evtero.JSON;

namespace Evtero.Content
{
	// JSON name chosen: no file of the first commit gives it
	public class VertexColorEffectDescription
	{
		[JSONValue(Name = "textureFunction")]
		public TextureFunction TextureFunction;
	}
}
