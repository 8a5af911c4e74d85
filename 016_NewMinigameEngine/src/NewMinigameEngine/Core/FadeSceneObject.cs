using Evtero;

namespace NewMinigameEngine.Core
{
	/// <summary>The dimming layer the mini game engine puts under a popup: the common fade, starting clear (EvteroEngine sets Fade).</summary>
	public class FadeSceneObject : SYDENOR.Common.UI.Controls.FadeSceneObject
	{
		public FadeSceneObject(Game game)
			: base(game, null, 0f)
		{
		}
	}
}
