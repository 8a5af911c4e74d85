/*
 * Event carrying one immutable typed parameter.
 */
namespace Evtero.Events
{
	public class ParamEvent<T> : Event
	{
		public ParamEvent(T param)
		{
			Param = param;
		}

		public T Param { get; private set; }
	}
}
