/*
 * Singleton event with no payload: the constructor is private, so the IEvent-typed Default is the
 * only instance.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
	public class StartGameAnimationCompleteEvent : IEvent
	{
		public static readonly IEvent Default;

		private StartGameAnimationCompleteEvent()
		{
		}

		static StartGameAnimationCompleteEvent()
		{
			Default = new StartGameAnimationCompleteEvent();
		}
	}
}
