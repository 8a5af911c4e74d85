/*
 * Controller lifecycle states; Unloaded is an alias of Disposed and Started is an alias of
 * Running.
 */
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
		// value chosen
		Unloaded = Disposed,
		Started = Running
	}
}
