/*
 * An action event that also carries one typed parameter.
 */
namespace Evtero.Events
{
	public class ActionEvent<T> : ActionEvent
	{
		public ActionEvent(object sender, string name, T param)
			: base(sender, name)
		{
			Param = param;
		}

		public T Param { get; private set; }
	}
}
