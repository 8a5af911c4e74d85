/*
 * Shows the popup that closes a free-spins round and then the mega-win popup. When the
 * end-of-free-spins state is entered with zero total free spins, it only resumes the state
 * machine. Otherwise it runs a pre-show hook and switches to the global view context. It notes
 * whether sharing is allowed, builds a win or lose popup from the computed win amount, and awaits
 * the player's choice. It then disables the bottom panel, resumes the state machine and shares
 * coins if the player chose Share. After one frame it shows the mega-win popup, re-enables the
 * panel and reports that the popup was shown.
 */
using System;
using System.Threading.Tasks;
using Core;
using Core.Controllers;
using Core.Utils;
using Evtero.Events;
using Evtero.Scene.V3;
using Evtero.Threading;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Freespins;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using EndFreespinsWithCoinsSharePopupComponent = BRITEVEX.Machines.Slots.Components.PopupsComponents.V3.EndFreespinsWithCoinsSharePopupComponent;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Machines.Utils;
using SM.Segmentation.API;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;
using SM.TextValueFormatter.Contracts;

namespace BRITEVEX.Machines.Slots.Components.SeparatedFreespinsPopup
{
	internal class SeparatedEndFreespinsPopupComponent : EndFreespinsWithCoinsSharePopupComponent
	{

		#region Fields

		/// <summary>
		/// Passed to the popup through WithFormatter each time a popup is built; it stays null
		/// unless something assigns it.
		/// </summary>
		public IValueFormatter Formatter;

		/// <summary>
		/// Written in OnEndOfFreeSpinsEntered before ShowPopup and read by
		/// SetEndFreeSpinsPopupParams while the popup is built, so it must be set before the popup
		/// is created.
		/// </summary>
		protected bool CanShare;

		#endregion

		#region Properties

		/// <summary>
		/// Replaceable win calculation: GetFreeSpinsWinAmount calls it, so the win/lose popup
		/// choice and the amount shown on the popup both use it.
		/// </summary>
		public Func<SpinResponseEx, double> WinAmountCalculator = FreeSpinWinAmountCalculator.CalculateWithInitialAmount;

		/// <summary>
		/// Applied to the fade setting in ShowPopup; the constructor sets it to 0.8.
		/// </summary>
		public float FadeCoefficient {get; set;}

		#endregion

		#region Constructors

		public SeparatedEndFreespinsPopupComponent(EndFreespinsWithCoinsSharePopupComponentHolder componentHolder) : base(componentHolder)
		{
			FadeCoefficient = 0.8f;
		}

		#endregion

		#region Protected Methods

		protected override async void OnEndOfFreeSpinsEntered(SpinResponseEx current, SpinResponseEx previous) {
			// A round that awarded no free spins shows nothing and lets the state machine continue
			// at once.
			if (current.TotalFreeSpins == 0) {
				ResumeStateMachine();
				return;
			}

			await DoBeforeShowFreeSpinsEndPopup();
			SetViewContext(GlobalViewContext);
			// The previous response decides sharing, because gift spins are read from the response
			// that started the round.
			CanShare = CanShareCoinsAfterFreeSpins(previous);
			OperationResult<SharingPopupResult> result = await ShowPopup(current, previous);

			// If the component was stopped while the popup was open, it returns without resuming
			// the state machine, sharing or showing the mega-win popup.
			if (StopToken.IsCancellationRequested) {
				return;
			}

			await ShareFreeSpinsAndShowMegaWin(result, current);
		}

		protected virtual async Task ShareFreeSpinsAndShowMegaWin(OperationResult<SharingPopupResult> result, SpinResponseEx current) {
			// The bottom panel stays disabled through sharing and the mega-win popup. If a stop
			// cuts the method short after sharing, it returns before re-enabling the panel or
			// sending the shown notification.
			MachinesEventAggregator.DisableBottomPanel.Raise();
			ResumeStateMachine();
			await TryShareAfterFreeSpins(result, current);

			if (StopToken.IsCancellationRequested) {
				return;
			}

			// Waits for the next frame pass of the root scene's game before the mega-win popup
			// opens.
			await GameEnvironment.RootScene.Game.NextFrameActionPass.ToContext();
			await ShowMegaWinPopup(current, GlobalViewContext);
			MachinesEventAggregator.EnableBottomPanel.Raise();
			NotifyEndFreeSpinsPopupShown();
		}

		protected Task TryShareAfterFreeSpins(OperationResult<SharingPopupResult> result, SpinResponseEx current) {
			// Only a completed result changes the stored sharing preference: Share stores true and
			// starts sharing, and any other completed result stores false. A result that did not
			// complete leaves the preference as it was and returns an already-completed task.
			if (result.IsCompleted) {
				MachinePopupSharingSettings.MachinePopupSharingEnabled.Value = result.Result == SharingPopupResult.Share;
				if (result.Result == SharingPopupResult.Share) {
					return ShareCoinsAfterFreeSpins(current);
				}
			}

			return TaskUtils.CompletedTask;
		}

		protected virtual async Task<OperationResult<SharingPopupResult>> ShowPopup(SpinResponseEx current, SpinResponseEx previous) {
			// Shown with a snapshot-back behaviour. The fade uses FadeCoefficient and the popup
			// scales to the game view's X scale.
			return await this.CreateAndShowPopup(LoadingOverlayFactory, () => { return CreateSharingPopup(current, previous); }, null,
				ShowingBehaviors<AbstractNode>.SnapshotBackShowingBehavior()
					.ConfigureFade(setting => { setting.FadeCoefficient = FadeCoefficient; })
					.ConfigureScale(setting => { setting.ScaleTo = GameViewContext.View.TransformModel.Scale.X; }));
		}

		protected virtual bool HasUserWonDuringFreeSpins(SpinResponseEx current) {
			var winAmount = GetFreeSpinsWinAmount(current);
			// The threshold sets which popup is used: a win of 0.005 gives the lose popup, and
			// 0.02 gives the win popup.
			return winAmount > 0.01;
		}

		protected override PopupV3<SharingPopupResult> CreateSharingPopup(SpinResponseEx current, SpinResponseEx previous) {
			var winFreeSpins = HasUserWonDuringFreeSpins(current);
			var endFreeSpinsPopup = winFreeSpins ? GetWinFreeSpinsPopup() : GetLoseFreeSpinsPopup();
			SetEndFreeSpinsPopupParams(current, endFreeSpinsPopup, winFreeSpins);

			Action opened = null;
			// The handler unsubscribes itself on its first call, so each popup dispatches
			// "EndFsPopupOpenedEventId" at most once.
			opened = () => {
				GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId("EndFsPopupOpenedEventId", (IEventData)null));
				endFreeSpinsPopup.Opened -= opened;
			};
			endFreeSpinsPopup.Opened += opened;
			return endFreeSpinsPopup;
		}

		protected virtual void SetEndFreeSpinsPopupParams(SpinResponseEx current, PartitionedEndFreespinsPopup endFreeSpinsPopup, bool winFreeSpins) {
			endFreeSpinsPopup.WithFormatter(Formatter);
			// Sharing is offered only when the player won and the previous response carried no
			// gift spins.
			endFreeSpinsPopup.WithSharing(winFreeSpins && CanShare);
			endFreeSpinsPopup.WithParams(GetFreeSpinsWinAmount(current));
			endFreeSpinsPopup.WithSpinsWin(current.TotalFreeSpins);
			endFreeSpinsPopup.WithBgSound();
			// The popup starts from the sharing preference that TryShareAfterFreeSpins last
			// stored.
			endFreeSpinsPopup.WithSharingState(MachinePopupSharingSettings.MachinePopupSharingEnabled.Value);
		}

		protected virtual PartitionedEndFreespinsPopup GetWinFreeSpinsPopup() {
			return MachinesUIFactory.CreateAndInitialize<PartitionedEndFreespinsPopup>();
		}

		protected virtual PartitionedEndFreespinsPopup GetLoseFreeSpinsPopup() {
			// The lose popup loads its own scene object; the win popup uses the factory's default
			// for the type.
			return MachinesUIFactory.CreateAndInitialize<PartitionedEndFreespinsPopup>("slot/popups/freespins/lose/scene.object");
		}

		protected static bool CanShareCoinsAfterFreeSpins(SpinResponseEx resp)
		{
			// A null previous response counts as shareable; GiftFreeSpins of 3, for example, gives
			// false.
			return resp == null || resp.GiftFreeSpins == 0;
		}

		/// <summary>
		/// Hook awaited before the end popup is shown; by default it completes immediately.
		/// </summary>
		protected virtual Task DoBeforeShowFreeSpinsEndPopup() {
			return TaskUtils.CompletedTask;
		}

		protected override double GetFreeSpinsWinAmount(SpinResponseEx response)
		{
			return WinAmountCalculator(response);
		}

		#endregion

	}
}
