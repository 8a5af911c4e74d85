namespace Evtero.Events
{
	/// <summary>An event carrying one value, e.g. the name of the state a control node's state machine should go to.</summary>
	public class ParamEvent<T> : Event
	{
		public ParamEvent(T param)
		{
			Param = param;
		}

		public T Param { get; private set; }
	}
}
