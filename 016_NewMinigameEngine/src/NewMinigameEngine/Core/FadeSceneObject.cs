/*
 * Fade object whose base is built with the game, null and zero.
 */
using Evtero;

namespace NewMinigameEngine.Core
{
	public class FadeSceneObject : SYDENOR.Common.UI.Controls.FadeSceneObject
	{
		public FadeSceneObject(Game game)
			: base(game, null, 0f)
		{
		}
	}
}
