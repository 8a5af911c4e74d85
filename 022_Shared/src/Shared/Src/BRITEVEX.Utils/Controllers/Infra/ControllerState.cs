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
		// Another version's name for a started controller (HiddenObjectIconController)
		Started = Running
	}
}
