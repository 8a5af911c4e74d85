namespace Evtero.ActiveObject
{
	/// <summary>Hands active objects their dispatcher and takes it back when they are disposed.</summary>
	public interface IAODispatcherCreator
	{
		IActiveObjectDispatcher CreateAODispatcher ();

		void ReleaseAODispatcher (IActiveObjectDispatcher dispatcher);
	}
}
