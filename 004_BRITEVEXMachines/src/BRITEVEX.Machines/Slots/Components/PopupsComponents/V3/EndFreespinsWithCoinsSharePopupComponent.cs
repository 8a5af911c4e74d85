/*
 * End-of-free-spins component whose popup offers to share the win. It keeps the base order: popup,
 * disable panel, resume state machine, then mega win and re-enable panel. It inserts a sharing
 * step after the resume. The user's checkbox choice is saved to MachinePopupSharingSettings, and
 * if Share was chosen, the share request is dispatched and awaited before the mega win popup.
 */
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.GameSharing.API.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Settings;
using BRITEVEX.RegistrationReminders.API.Model;
using BRITEVEX.Sharing.API.Command;
using PartitionedEndFreespinsPopup = BRITEVEX.Machines.Slots.Components.SeparatedFreespinsPopup.PartitionedEndFreespinsPopup;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.V3
{
    public class EndFreespinsWithCoinsSharePopupComponent : EndFreespinPopupComponent
    {
        protected readonly MachinePopupSharingSettings MachinePopupSharingSettings;

        public EndFreespinsWithCoinsSharePopupComponent(EndFreespinsWithCoinsSharePopupComponentHolder componentHolder)
            : base(componentHolder.BaseComponentHolder)
        {
            MachinePopupSharingSettings = componentHolder.MachinePopupSharingSettings;
        }

        protected override async void OnEndOfFreeSpinsEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            if (current.TotalFreeSpins == 0)
            {
                ResumeStateMachine();
                return;
            }

            SetViewContext(GameViewContext);
            var result = await this.CreateAndShowPopup(LoadingOverlayFactory, () => CreateSharingPopup(current, previous));
            MachinesEventAggregator.DisableBottomPanel.Raise();

            ResumeStateMachine();
            // The setting and the sharing step are touched only when result.IsCompleted is true.
            // Otherwise the flow goes straight to FinishAfterPopup.
            if (result.IsCompleted)
            {
                // Remembers the choice, so the next popup's checkbox starts checked only if the
                // user shared this time.
                MachinePopupSharingSettings.MachinePopupSharingEnabled.Value = result.Result == SharingPopupResult.Share;
                if (result.Result == SharingPopupResult.Share)
                {
                    await ShareCoinsAfterFreeSpins(current);
                }
            }

            await FinishAfterPopup(current);
        }

        /// <summary>
        /// Sharing is offered only when there is no previous response or it had no gift free spins.
        /// The checkbox is preset from the saved setting, and the background sound starts.
        /// </summary>
        protected virtual PopupV3<SharingPopupResult> CreateSharingPopup(SpinResponseEx current, SpinResponseEx previous)
        {
            return MachinesUIFactory
                .CreateAndInitialize<PartitionedEndFreespinsPopup>()
                .WithParams(GetFreeSpinsWinAmount(current))
                .WithSpinsWin(current.TotalFreeSpins)
                .WithSharing(previous == null || previous.GiftFreeSpins == 0)
                .WithSharingState(MachinePopupSharingSettings.MachinePopupSharingEnabled.Value)
                .WithBgSound();
        }

        /// <summary>
        /// Override point for the win amount. Both the popup and the share request read it, so they
        /// always agree.
        /// </summary>
        protected virtual double GetFreeSpinsWinAmount(SpinResponseEx response)
        {
            return response.FreeSpinsAmount;
        }

        /// <summary>
        /// The returned task completes only when whoever handles SlotShareEvent sets the
        /// TaskCompletionSource result. The share token is null when the response has no share
        /// tokens.
        /// </summary>
        protected Task ShareCoinsAfterFreeSpins(SpinResponseEx current)
        {
            var shareToken = current.ShareTokens != null ? current.ShareTokens.GetShareTokenForEvent(CompleteFreeSpinsSharing.Event) : null;
            var sharing = new CompleteFreeSpinsSharing(GetFreeSpinsWinAmount(current), current.TotalFreeSpins, shareToken);
            var shareResult = new TaskCompletionSource<ShareResult>();
            GameEnvironment.SlotEventDispatcher.Dispatch(new SlotShareEvent(shareResult, sharing, RegistrationReminderTriggers.Feature));
            return shareResult.Task;
        }
    }
}
