/*
 * Event with no payload; the private constructor makes the shared Default its only instance.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
	public class ConfigCheatEvent : IEvent
	{
		public static readonly ConfigCheatEvent Default;

		private ConfigCheatEvent()
		{
		}

		static ConfigCheatEvent()
		{
			Default = new ConfigCheatEvent();
		}
	}
}
