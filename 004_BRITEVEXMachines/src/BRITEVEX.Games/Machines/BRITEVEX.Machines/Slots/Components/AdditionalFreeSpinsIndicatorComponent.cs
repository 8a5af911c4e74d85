/*
 * When the simple event "AddFreeSpinsEvent" arrives, bubbles an AddFreeSpinEvent carrying the last
 * value given to SetAdditionalSpins. Every event, that one included, then goes on to base
 * handling.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Components
{
	public class AdditionalFreeSpinsIndicatorComponent: FreeSpinsIndicatorComponent
	{
		/// <summary>
		/// Stays 0 until SetAdditionalSpins is called.
		/// </summary>
		private int _additionalSpin;

		public AdditionalFreeSpinsIndicatorComponent() : base(null)
		{
			
		}
		protected override bool HandleEvent(IEvent e)
		{
			if (SimpleEventWithId.IsSimpleEvent(e, "AddFreeSpinsEvent"))
			{
				DispatchBubblingEvent(new AddFreeSpinEvent(_additionalSpin));
			}
			return base.HandleEvent(e);
		}

		public void SetAdditionalSpins(int additionalSpin)
		{
			_additionalSpin = additionalSpin;
		}
	}
}
