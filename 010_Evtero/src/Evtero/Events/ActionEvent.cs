namespace Evtero.Events
{
	/// <summary>An event a state machine posts when a named action (event) of a sender fires; ActionTransition waits for it.</summary>
	public class ActionEvent : Event
	{
		public ActionEvent(object sender, string name)
		{
			Sender = sender;
			Name = name;
		}

		public object Sender { get; private set; }

		public string Name { get; private set; }
	}
}
