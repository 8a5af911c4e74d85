/*
 * Declares arrays of highlight rectangles and highlight textures for a tutorial view.
 */
using Evtero;
using Evtero.Graphics;

namespace BRITEVEX.Tutorial.Api.Handler.View
{
	public interface IHighlightedTutorial
	{
		Rectangle[] HighlightAreas { get; }
		Texture2D[] HighlightTextures { get; }
	}
}
