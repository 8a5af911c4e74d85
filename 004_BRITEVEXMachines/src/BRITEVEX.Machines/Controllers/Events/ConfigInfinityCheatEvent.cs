/*
 * Event with no payload whose private constructor leaves the static Default as its single
 * instance.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
	public class ConfigInfinityCheatEvent : IEvent
	{
		public static readonly ConfigInfinityCheatEvent Default;

		private ConfigInfinityCheatEvent()
		{
		}

		static ConfigInfinityCheatEvent()
		{
			Default = new ConfigInfinityCheatEvent();
		}
	}
}
