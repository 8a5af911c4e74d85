/*
 * Shows the free-spin counter on explicit show and hide events, instead of the moment free spins
 * begin. The start popup dispatches ShowFreeSpinsIndicator once the player closes it. While the
 * response is the one that begins free spins, the base reactions to the state-machine steps are
 * held back. The indicator is hidden when a later response changes the free-spin total.
 */
using EventBus;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Constants;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.SlotEventDispatcher;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.Slots.Games.Common.FixedFreeSpinsIndicator
{
    public class FixedFreeSpinsIndicatorComponent : FreeSpinsIndicatorComponent
    {
        public FixedFreeSpinsIndicatorComponent(IEventBusService eventBus = null) : base(eventBus)
        {
        }

        protected override bool HandleEvent(Core.Controllers.Infra.Events.IEvent e)
        {
            if (e.IsSimpleEvent("ShowFreeSpinsIndicator"))
            {
                ShowIndicator();
                // Handled here, so the base handler never sees these two events.
                return false;
            }
            if (e.IsSimpleEvent("HideFreeSpinsIndicator"))
            {
                HideIndicator();
                return false;
            }

            return base.HandleEvent(e);
        }

        protected override void FreeSpinRecoveryOnParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            ShowIndicator();
        }

        protected virtual void ShowIndicator()
        {
            UpdateIndicator(CurrentResponse);
        }

        protected override void BeginFreeSpinsOnParamedExited(SpinResponseEx current, SpinResponseEx previous)
        {
            // On the response that starts free spins, the base exit handling is skipped, and the
            // show event does the work later.
            if (!IsBeginFreeSpins(current, previous))
                base.BeginFreeSpinsOnParamedExited(current, previous);

            // Example: previous has Count 5 and TotalFreeSpins 10, current has TotalFreeSpins 15,
            // and the previous spins are not a gift. The result is true, so the indicator is
            // hidden.
            if (IsAdditionalFreespins(current, previous))
                HideIndicator();
        }

        protected override void FreeSpinOnParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            if (!IsBeginFreeSpins(current, previous))
                base.FreeSpinOnParamedEntered(current, previous);
        }

        protected override void BeginMakeRequestOnParamedEntering(SpinResponseEx current, SpinResponseEx previous)
        {
            if (!IsBeginFreeSpins(current, previous))
                base.BeginMakeRequestOnParamedEntering(current, previous);
        }

        protected virtual bool IsBeginFreeSpins(SpinResponseEx current, SpinResponseEx previous)
        {
            // Example: a response with IsBegin set and no bonus, scatter or gift counts as a
            // beginning. A gifted start falls through to the base behaviour.
            return !current.IsBonus && !current.IsScatter && current.FreeSpins.IsBegin && !current.FreeSpins.IsGift;
        }

        protected bool IsAdditionalFreespins(SpinResponseEx current, SpinResponseEx previous)
        {
            return previous != null && previous.FreeSpins.Count != 0 && current.TotalFreeSpins != previous.TotalFreeSpins &&
                   !previous.FreeSpins.IsGift;
        }
    }
}
