/*
 * Adds a cash-link reward, received by event, to the mega-win popup's win amount. The stored
 * reward is cleared each time the spin-response handler returns.
 */
using System.Threading.Tasks;
using Core.Controllers.Infra.Events;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.SlotEventDispatcher.EventData;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MegaWin
{
    using ControllerFactory = global::BRITEVEX.Shared.ControllerFactory;

    public class CashSlotMegaWinPopupComponent : MegaWinPopupComponent
    {
        private double _additionalWinAnount;
        public CashSlotMegaWinPopupComponent(global::BRITEVEX.Machines.Slots.ComponentFactory componentFactory,
            ControllerFactory controllerFactory, InvisibleOverlayFactory loadingOverlayFactory) :
            base(componentFactory, controllerFactory, loadingOverlayFactory)
        {
        }

        public override Task HandleEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            var task = base.HandleEvent(current, previous);
            // The reset runs as soon as base.HandleEvent has returned its task, not when that task
            // completes.
            _additionalWinAnount = 0;
            return task;
        }

        protected override bool HandleEvent(IEvent e)
        {
            // Stores the reward and consumes the event instead of passing it to base; a second
            // event overwrites the stored value rather than adding to it.
            if (global::BRITEVEX.SlotEventDispatcher.SimpleEventWithId.TryGetSimpleEventData(e, "CashLinkRewardObtainedEvent",
                out DoubleEventData data))
            {
                _additionalWinAnount = data.Value;
                return false;
            }

            return base.HandleEvent(e);
        }

        protected override double GetWinAmount(SpinResponseEx current)
        {
            // Example: WinAmount 50 with a stored reward of 20 gives 70; after the reset it gives
            // 50 again.
            return current.WinAmount + _additionalWinAnount;
        }
    }
}
