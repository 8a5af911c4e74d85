/*
 * Mega win popup component for free-fall slots. It adds a helper that subclasses can call to
 * announce that the end-of-respin popup has finished, by dispatching
 * EndRespinPopupCompleteEvent.Default through the slot event dispatcher.
 */
namespace BRITEVEX.Machines.Slots.FreeFallSlot.Components
{
	using BRITEVEX.AutofacExtensions.Factories;
	using BRITEVEX.CommonViews.Overlays;
	using BRITEVEX.Machines.Controllers.Events;
	using BRITEVEX.Machines.Slots.Components;
	using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
	using BRITEVEX.Machines.Slots.Games.Common.Commands;

	internal class BaseFreeFallMegaWinPopupComponent : MegaWinPopupComponent
	{
		#region Constructors and Destructors

		public BaseFreeFallMegaWinPopupComponent(ComponentFactory componentFactory, ControllerFactory controllerFactory, 
			InvisibleOverlayFactory loadingOverlayFactory) :
				base(componentFactory, controllerFactory, loadingOverlayFactory)
		{
		}

		#endregion

		#region Methods

		protected void NotifyEndRespinPopupComplete()
		{
			// The dispatch is wrapped in a DispatchEventCommand and executed immediately, not
			// queued.
			var cmd = new DispatchEventCommand(GameEnvironment.SlotEventDispatcher, EndRespinPopupCompleteEvent.Default);
			cmd.Execute();
		}
		#endregion
	}
}
