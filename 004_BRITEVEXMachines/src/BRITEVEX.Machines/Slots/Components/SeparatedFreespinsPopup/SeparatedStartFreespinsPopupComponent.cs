/*
 * Shows the popup that opens a free-spins round. BeginFreeSpins decides whether any popup is
 * shown: it shows one when the welcome popup is enabled or when the spins are additional.
 * Additional spins use the retrigger scene and other spins use the default start scene. In both
 * cases the state machine resumes afterwards.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Components.SeparatedFreespinsPopup
{
	public class SeparatedStartFreespinsPopupComponent : AdditionalStartFreespinPopupComponent
	{
		#region Fields

		/// <summary>
		/// When false, a popup appears only for additional free spins.
		/// </summary>
		public bool NeedShowWelcomePopup = true;

		#endregion

		#region Properties

		public float FadeCoefficient {get; set;} 

		#endregion

		public SeparatedStartFreespinsPopupComponent(IOverlayFactory loadingOverlayFactory) : base(loadingOverlayFactory)
		{
			FadeCoefficient = 0.8f;
		}

		#region Protected Methods

		protected virtual PopupV3<SharingPopupResult> CreateStartFreespinsPopup(SpinResponseEx current, SpinResponseEx previous) {
			var isAdditionalFreespins = IsAdditionalFreespins(current, previous);
			// The visual state is computed apart from the choice of scene, so the IsAdditional
			// flag can differ from which popup asset was loaded.
			var isAdditionalVisualState = IsAdditionalVisualState(current, previous);
			var startFreeSpinsPopup = isAdditionalFreespins ? GetAddFreespinsPopup() : GetStartFreeSpinsPopup();

			// The popup shows the quantity from CalculateFreeSpinsQuantity for this
			// current/previous pair.
			return startFreeSpinsPopup
				.WithFreespinCount(CalculateFreeSpinsQuantity(current, previous))
				.IsAdditional(isAdditionalVisualState)
				.WithBgSound();
		}

		protected virtual PartitionedStartFreespinsPopup GetStartFreeSpinsPopup() {
			return MachinesUIFactory.CreateAndInitialize<PartitionedStartFreespinsPopup>();
		}

		protected virtual PartitionedStartFreespinsPopup GetAddFreespinsPopup() {
			return MachinesUIFactory.CreateAndInitialize<PartitionedStartFreespinsPopup>("slot/popups/freespins/retrigger/scene.object");
		}


		protected override async void OnStartFreespins(SpinResponseEx current, SpinResponseEx previous) {
			if (BeginFreeSpins(current, previous)) {
				// Awaiting the popup holds the state machine until it closes.
				await this.CreateAndShowPopup(_loadingOverlayFactory, () => CreateStartFreespinsPopup(current, previous), null,
					ShowingBehaviors<AbstractNode>.SnapshotBackShowingBehavior()
						.ConfigureFade(settings => { settings.FadeCoefficient = FadeCoefficient; })
						.ConfigureScale(setting => { setting.ScaleTo = GameViewContext.View.TransformModel.Scale.X; }));
			}

			// Runs whether or not a popup was shown, so the flow never waits on a skipped popup.
			StateMachine.Resume();
		}


		protected override bool BeginFreeSpins(SpinResponseEx current, SpinResponseEx previous) {
			// With NeedShowWelcomePopup false and spins that are not additional, this returns
			// false and no popup opens.
			return NeedShowWelcomePopup || IsAdditionalFreespins(current, previous);
		}

		#endregion

	}
}
