using Evtero.Components;

namespace BRITEVEX.Shared
{
	/// <summary>
	/// The splash the Navigator puts on its root scene while the game starts (SpinnerSplash); the loading
	/// controllers show it and take it down.
	/// </summary>
	public interface ISplash
	{
		void Show();

		void Hide(ComponentRemoveMode removeMode);
	}
}
