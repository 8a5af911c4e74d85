using Evtero.Graphics;
using Evtero.JSON;

namespace Evtero.Content
{
	/// <summary>A "vertexColorEffect" of an effect resource: how the vertex colour joins the texture. JSON name value chosen: no file of the first commit gives it.</summary>
	public class VertexColorEffectDescription
	{
		[JSONValue(Name = "textureFunction")]
		public TextureFunction TextureFunction;
	}
}
