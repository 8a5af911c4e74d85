/*
 * An event holding an action name and the object that raised it.
 */
namespace Evtero.Events
{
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
