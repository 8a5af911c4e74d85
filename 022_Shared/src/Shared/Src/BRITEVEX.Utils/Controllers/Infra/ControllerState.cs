namespace Core.Controllers.Infra
{
	public enum ControllerState
	{
		Created,
		Initialized,
		Starting,
		Running,
		Stopped,
		Disposed,
		// The state after the controller is done, as another version names it (OnBoardingPanelController).
		// value chosen: no file of the sources gives it
		Unloaded = Disposed,
		// Another version's name for a started controller (HiddenObjectIconController)
		Started = Running
	}
}
