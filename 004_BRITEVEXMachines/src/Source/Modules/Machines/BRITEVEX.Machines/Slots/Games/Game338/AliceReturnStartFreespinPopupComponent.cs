/*
 * Shows the start-free-spins popup when free spins begin with a positive count, then resumes the
 * state machine in either case. The popup gets the free spin count and a wild flag taken from
 * WildFreespinIds. It also gets whether these free spins are additional.
 */
using System.Linq;
using Evtero;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    internal class AliceReturnStartFreespinPopupComponent : AdditionalStartFreespinPopupComponent
    {
        public AliceReturnStartFreespinPopupComponent(IOverlayFactory loadingOverlayFactory, 
            MachinesUIFactory uiFactory) : base(loadingOverlayFactory, uiFactory)
        {
        }


        protected override async void OnStartFreespins(SpinResponseEx current, SpinResponseEx previous)
        {
            var freeSpinsCount = CalculateFreeSpinsQuantity(current, previous);
            // Both checks must pass; a zero count skips the popup but still resumes the state
            // machine.
            if (BeginFreeSpins(current, previous) && freeSpinsCount > 0)
            {
                await this.CreateAndShowPopup(_loadingOverlayFactory, 
                    () => CreatePopup(current, previous));
            }

            // Runs after the popup task completes, or at once when the popup is skipped.
            StateMachine.Resume();
        }

        protected override Popup<Unit> CreatePopup(SpinResponseEx current, SpinResponseEx previous)
        {
            var isFreespins = IsAdditionalFreespins(current, previous);

            // The cast is needed because WithFreespinCount returns the base popup type, while
            // WithFreespinParams exists only on the derived type.
            return ((AliceReturnStartFreespinPopup)_uiFactory.CreateAndInitialize<AliceReturnStartFreespinPopup>(ResourceManager)
                .WithFreespinCount(CalculateFreeSpinsQuantity(current, previous)))
                .WithFreespinParams(AliceReturnConstants.WildFreespinIds.Contains(current.FreeSpinModeId), isFreespins);
        }
    }
}
