/*
 * Factory that creates active-object dispatchers and takes them back for release.
 */
namespace Evtero.ActiveObject
{
	public interface IAODispatcherCreator
	{
		IActiveObjectDispatcher CreateAODispatcher ();

		void ReleaseAODispatcher (IActiveObjectDispatcher dispatcher);
	}
}
