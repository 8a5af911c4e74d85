/*
 * Shows the free-spin start popup both for a fresh round and for spins added during a round, and
 * prints its own count of spins. The inherited state-machine handler always shows the popup here,
 * because BeginFreeSpins returns true. CreatePopup then asks IsAdditionalFreespins which popup
 * state to post and CalculateFreeSpinsQuantity which number to print.
 */
using SYDENOR.Common.UI;
using Evtero;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Screen;
using SYDENOR.Common.Scheduling;
using SYDENOR.Common.Storages;
using BRITEVEX.Machines.Customization.Customizers;
using BRITEVEX.Machines.Networking;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FreespinPopupComponents;
using BRITEVEX.Machines.Stats;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.Clan.Info;
using BRITEVEX.Shared.Common.Localization;
using BRITEVEX.Shared.Common.Mute;
using BRITEVEX.Shared.Common.Views.Overlays;
using ReelsEngine.BaseGame.StateMachine.States;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    public class AdditionalStartFreespinPopupComponent : DefaultStartFreespinPopupComponent
    {
        /// <summary>
        /// Kept here because the base class field of the same name is private; it is null when the
        /// single-argument constructor is used.
        /// </summary>
        protected readonly MachinesUIFactory _uiFactory;
        public AdditionalStartFreespinPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory) : 
            base(loadingOverlayFactory, uiFactory)
        {
            _uiFactory = uiFactory;
        }

        /// <summary>
        /// Wraps a SYDENOR view overlay factory in the shared overlay factory type and passes no UI
        /// factory, so CreatePopup falls back to the inherited MachinesUIFactory.
        /// </summary>
        public AdditionalStartFreespinPopupComponent(SYDENOR.Common.View.IOverlayFactory loadingOverlayFactory)
            : this(new global::BRITEVEX.Shared.ControllerExtensions.ViewOverlayFactory(loadingOverlayFactory), null)
        {
        }

        protected override Popup<Unit> CreatePopup(SpinResponseEx current, SpinResponseEx previous)
        {
            bool isAdditional = IsAdditionalFreespins(current, previous);
            return (_uiFactory ?? MachinesUIFactory).CreateAndInitialize<StartFreeSpinPopup>(ResourceManager)
                .WithFreespinCount(CalculateFreeSpinsQuantity(current, previous))
                .WithParams(isAdditional);
        }

        /// <summary>
        /// True only when a previous response exists, it already had free spins, TotalFreeSpins
        /// changed between the two, and the previous free spins were not a gift. A first round or
        /// one after a gift therefore gets the default popup state.
        /// </summary>
        protected virtual bool IsAdditionalFreespins(SpinResponseEx current, SpinResponseEx previous)
        {
            return previous != null && 
                   previous.FreeSpins.Count != 0 &&
                   current.TotalFreeSpins != previous.TotalFreeSpins &&
                   !previous.FreeSpins.IsGift;
        }

        protected virtual bool IsAdditionalVisualState(SpinResponseEx current, SpinResponseEx previous)
        {
            return IsAdditionalFreespins(current, previous);
        }

        /// <summary>
        /// Overridden to show the popup in every case, where the base shows it only under the
        /// conditions in its own BeginFreeSpins.
        /// </summary>
        protected override bool  BeginFreeSpins(SpinResponseEx current, SpinResponseEx previous)
        {
            //UI behaviour not breaking game
            return true;
        }

        /// <summary>
        /// Returns zero unless the free spin count grew by more than one, and adds one more when
        /// TotalFreeSpins exceeds the current count. Example: a previous count of 3 and a current
        /// count of 8 give a difference of 5, shown as 6 if TotalFreeSpins is 10 and as 5 if it is
        /// 8. With no previous response, a count of 10 gives 10 or 11.
        /// </summary>
        protected virtual int CalculateFreeSpinsQuantity(SpinResponseEx current, SpinResponseEx previous)
        {
            int result = 0;
            int prevFreespinsCount = previous == null ? 0 : previous.FreeSpins.Count; 
            int difference = current.FreeSpins.Count - prevFreespinsCount;
            if (difference > 1)
            {
                result = current.TotalFreeSpins > current.FreeSpins.Count
                             ? difference + 1
                             : difference;
            }
            return result;
        }
    }
}
