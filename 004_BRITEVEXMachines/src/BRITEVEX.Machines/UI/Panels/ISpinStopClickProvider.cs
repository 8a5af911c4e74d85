namespace BRITEVEX.Machines.UI.Panels
{
	/// <summary>
	/// A panel whose spin/stop/skip button can be clicked from code: the click does what the button's own
	/// touch does in the button's current state.
	/// </summary>
	public interface ISpinStopClickProvider
	{
		void Click();
	}
}
