/*
 * Chooses the start-freespins popup from two things: whether the spins are additional, and the
 * server's FreeSpinModeId. OnStartFreespins shows that popup behind a loading overlay and resumes
 * the state machine after it closes. When BeginFreeSpins returns false, it resumes at once without
 * a popup.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game339.Popups;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Tournamania.Views;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
    /// <summary>
    /// Компонент, обрабатывающий начало фриспинов
    /// </summary>
    class RiverBoatStartFreespinPopupComponent : AdditionalStartFreespinPopupComponent
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        public RiverBoatStartFreespinPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory) : base(loadingOverlayFactory, uiFactory)
        {
        }

        /// <summary>
        /// Declared without override; it is reached only through the lambda in OnStartFreespins
        /// below.
        /// </summary>
        protected Popup<SharingPopupResult> CreateStartFreespinsPopup(SpinResponseEx current, SpinResponseEx previous)
        {
            bool isAdditional = IsAdditionalFreespins(current, previous);
            // The additional check comes first, so the mode id is ignored then; for example, mode
            // 5 with additional spins still gets the respins popup.
            if (isAdditional)
            {
                return _uiFactory
                    .CreateAndInitialize<RiverBoatRespinsPopup>(ResourceManager)
                    .WithFreespinCount(CalculateFreeSpinsQuantity(current, previous))
                    .IsAdditional(true)
                    .WithBgSound(true);
            }

            // Only ids 0, 4, 5 and 6 map to popups, each built with the same count and
            // IsAdditional(false); any other id throws.
            switch (current.FreeSpinModeId)
            {
                case 0:
                    return _uiFactory
                        .CreateAndInitialize<RiverBoatStartFresspinsRegularPopup>(ResourceManager)
                        .WithFreespinCount(CalculateFreeSpinsQuantity(current, previous))
                        .IsAdditional(false)
                        .WithBgSound(true);
                case 4:
                    return _uiFactory
                        .CreateAndInitialize<RiverBoatStartFresspinsWithPayPopup>(ResourceManager)
                        .WithFreespinCount(CalculateFreeSpinsQuantity(current, previous))
                        .IsAdditional(false)
                        .WithBgSound(true);
                case 5:
                    return _uiFactory
                        .CreateAndInitialize<RiverBoatStartFresspinsWithWildPopup>(ResourceManager)
                        .WithFreespinCount(CalculateFreeSpinsQuantity(current, previous))
                        .IsAdditional(false)
                        .WithBgSound(true);
                case 6:
                    return _uiFactory
                        .CreateAndInitialize<RiverBoatStartFresspinsWithMultiplayerPopup>(ResourceManager)
                        .WithFreespinCount(CalculateFreeSpinsQuantity(current, previous))
                        .IsAdditional(false)
                        .WithBgSound(true);
                default:
                    throw new Exception($"Free spin mode id {current.FreeSpinModeId} from server responce isn't valid.");
            }
        }

        /// <summary>
        /// Начало фриспинов.
        /// </summary>
        protected override async void OnStartFreespins(SpinResponseEx current, SpinResponseEx previous)
        {
            // A false result means no popup, and the machine resumes immediately.
            if (!BeginFreeSpins(current, previous))
            {
                StateMachine.Resume();
                return;
            }

            // The popup result is discarded, and the machine resumes after the popup closes
            // whatever the player chose.
            await this.CreateAndShowPopup(_loadingOverlayFactory, () => CreateStartFreespinsPopup(current, previous));
            StateMachine.Resume();
        }
    }
}
