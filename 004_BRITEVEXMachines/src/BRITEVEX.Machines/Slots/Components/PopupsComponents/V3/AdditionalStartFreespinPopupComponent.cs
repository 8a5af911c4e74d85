/*
 * Start-of-free-spins popup component that shows a V3 StartFreeSpinPopup. When BeginFreeSpins
 * reports true, it shows the popup over a loading overlay and waits for it. In both branches it
 * then resumes the state machine, so resuming never happens before the popup has finished.
 */
using Evtero;
using SYDENOR.Common.UI;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.V3
{
    public class AdditionalStartFreespinPopupComponent : global::BRITEVEX.Machines.Slots.Components.PopupsComponents.AdditionalStartFreespinPopupComponent
    {
        public AdditionalStartFreespinPopupComponent(SYDENOR.Common.View.IOverlayFactory loadingOverlayFactory)
            : base(loadingOverlayFactory)
        {
        }

        /// <summary>
        /// Because this is async void, exceptions from the popup task are not returned to the
        /// caller.
        /// </summary>
        protected override async void OnStartFreespins(SpinResponseEx current, SpinResponseEx previous)
        {
            if (BeginFreeSpins(current, previous))
            {
                await this.CreateAndShowPopup(_loadingOverlayFactory, () => CreatePopup(current, previous));
            }

            StateMachine.Resume();
        }

        /// <summary>
        /// The new modifier hides the base CreatePopup, so a call made through the base type runs
        /// the base version. This version passes the free spin count and whether the spins are
        /// additional.
        /// </summary>
        protected new virtual PopupV3<Unit> CreatePopup(SpinResponseEx current, SpinResponseEx previous)
        {
            bool isAdditional = IsAdditionalFreespins(current, previous);
            return MachinesUIFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.V3.StartFreeSpinPopup>()
                .WithFreespinCount(CalculateFreeSpinsQuantity(current, previous))
                .WithParams(isAdditional);
        }
    }
}
