/*
 * Drives the end-of-free-spins popup for a slot. It picks the win or lose builder depending on
 * whether the user won during free spins, fills the popup with the formatted win amount, spin
 * count, sharing state and optional formula, and shows it with a snapshot-back behavior wrapped in
 * fade and scale settings. The win builder must be set, through SetWinEndPopupBuilder or InitData,
 * before OnInitialize runs; the lose builder and value formatter are optional. The popup's sharing
 * result goes back to the base component as the operation result.
 */
using System;
using System.Threading.Tasks;
using Core;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Utils;
using SM.TextValueFormatter.Contracts;
using ContentSystem.Scenes;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.Machines.Settings;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPopups
{
	class EndFreespinsPopupComponent : CustomPathEndFreespinsPopupComponent, IFeatureCore
    {
		/// <summary>
		/// When set, an event with this id is dispatched just before the end popup is shown.
		/// </summary>
		public string DoBeforeClosePopupEventId;
		IEndFreeSpinPopupBuilder _winEndPopupBuilder;
		/// <summary>
		/// Optional; when null, a losing free-spins session gets no popup.
		/// </summary>
		IEndFreeSpinPopupBuilder _loseEndPopupBuilder;
		/// <summary>
		/// Optional; when null, the amount is formatted with ToCommaSeparatedStringWithFractional.
		/// </summary>
		IValueFormatter _winValueFormatter;

		public EndFreespinsPopupComponent(EndFreespinsWithCoinsSharePopupComponentHolder componentHolder) : base(componentHolder)
        {
            LosePopupPath = "slot/popups/freespins/lose/scene.object";
            WinPopupPath = "slot/popups/freespins/win/scene.object";
        }

        bool IsWithFormula { get; set; }

		public void SetWinEndPopupBuilder(IEndFreeSpinPopupBuilder builder)
		{
			_winEndPopupBuilder = builder;
		}

		public void SetLoseEndPopupBuilder(IEndFreeSpinPopupBuilder builder)
        {
			_loseEndPopupBuilder = builder;
        }

		public void SetWinValueFormatter(IValueFormatter formatter)
		{
			_winValueFormatter = formatter;
		}

		protected override void OnInitialize()
        {
	        // Only the win builder is required, because the lose path tolerates a null popup.
	        if (_winEndPopupBuilder == null)
	        {
		        throw new System.InvalidOperationException("The member WinEndPopupBuilder cannot be null.");
	        }

	        base.OnInitialize();
        }

	    protected override Task DoBeforeShowFreeSpinsEndPopup()
	    {
			if(DoBeforeClosePopupEventId != null)
				GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId(DoBeforeClosePopupEventId));

		    return base.DoBeforeShowFreeSpinsEndPopup();
	    }

		protected override async Task<OperationResult<SharingPopupResult>> ShowPopup(SpinResponseEx currentResponse,
            SpinResponseEx previousResponse)
        {
            return await
                this.CreateAndShowPopup(LoadingOverlayFactory, () => CreateSharingPopup(currentResponse, previousResponse),
                    ViewContext, ShowingBehaviorHelper.ConfigureScale(ShowingBehaviorHelper.ConfigureFade(ShowingBehaviors<AbstractNode>.SnapshotBackShowingBehavior(), settings =>
                    {
                        settings.FadeCoefficient = FadeCoefficient;
                    }), setting =>
                    {
                        // Scales the popup to the game view's horizontal scale so it lines up with
                        // the scaled game view.
                        setting.ScaleTo = GameViewContext.View.TransformModel.Scale.X;
                    }));
        }

        PopupV3<SharingPopupResult> CreateSharingPopup(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            var hasUserWon = HasUserWonDuringFreeSpins(currentResponse);
            var endFreeSpinsPopup = hasUserWon ? GetWinFreeSpinsPopup() : GetLoseFreeSpinsPopup();
            SetEndFreeSpinsPopupParams(currentResponse, endFreeSpinsPopup, hasUserWon);
            // Declared null first so the lambda can refer to itself and unsubscribe after the
            // first Opened, which makes the event dispatch happen once.
            Action onOpened = null;
            onOpened = () =>
            {
                GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId("EndFsPopupOpenedEventId"));
                endFreeSpinsPopup.Opened -= onOpened;
            };
            // The lose builder may be missing, which gives a null popup that is neither subscribed
            // nor shown and is returned as null.
            if (endFreeSpinsPopup != null)
                endFreeSpinsPopup.Opened += onOpened;
            endFreeSpinsPopup?.ShowPopup();
            return endFreeSpinsPopup;
        }

        protected virtual void SetEndFreeSpinsPopupParams(SpinResponseEx currentResponse, EndFreespinsPopup endFreeSpinsPopup, bool winFreeSpins)
        {
            if (endFreeSpinsPopup == null)
                return;

			// Sharing is offered only for a win, and only when CanShare allows it.
			endFreeSpinsPopup.WithSharing(winFreeSpins && CanShare);
            var winAmount = GetFreeSpinsWinAmount(currentResponse);
            endFreeSpinsPopup.WithParams(_winValueFormatter == null
                ? winAmount.ToCommaSeparatedStringWithFractional()
                : _winValueFormatter.Format(winAmount));
            endFreeSpinsPopup.WithSpinsWin(currentResponse.TotalFreeSpins.ToString());
			// The checkbox starts in the state stored in the machine sharing settings.
			endFreeSpinsPopup.WithSharingState(MachinePopupSharingSettings.MachinePopupSharingEnabled.Value);

			if (IsWithFormula)
				endFreeSpinsPopup.WithFormula(GetFormulaText(currentResponse));
	    }

		string GetFormulaText(SpinResponseEx currentResponse)
		{
			// Example: a total of 300 with FreeSpinsMultiplier 3 gives a base part of 300 / 3 =
			// 100 and the text "100 x 3 = 300", with each number formatted by
			// ToCommaSeparatedStringWithFractional.
			var spinWinAmount = FreeSpinWinAmountCalculator.CalculateWithInitialAmount(currentResponse);
			        								
			var amountStr = (spinWinAmount / currentResponse.FreeSpinsMultiplier).ToCommaSeparatedStringWithFractional();
			return $"{amountStr} x {currentResponse.FreeSpinsMultiplier} = {spinWinAmount.ToCommaSeparatedStringWithFractional()}";
		}

		EndFreespinsPopup GetWinFreeSpinsPopup()
		{
			return _winEndPopupBuilder.CreatePopup(MachinesUIFactory, CurrentResponse, StartGameResponse);
		}

		EndFreespinsPopup GetLoseFreeSpinsPopup()
		{
			return _loseEndPopupBuilder?.CreatePopup(MachinesUIFactory, CurrentResponse);
		}

        public void InitData(System.Collections.Generic.Dictionary<string, object> data)
        {
			// Installs the default win builder with a fixed scene path; the data dictionary is not
			// read.
			SetWinEndPopupBuilder(new EndFreeSpinPopupBuilder("slot/popups/freespins/win.object"));
        }
	}

	/// <summary>
	/// Pairs the component holder with the machine sharing settings so both are passed together.
	/// </summary>
	public class EndFreespinsPopupsHolder
	{
		public readonly EndFreespinPopupComponentHolder EndFreespinPopupComponentHolder;
		public readonly MachinePopupSharingSettings MachinePopupSharingSettings;

		public EndFreespinsPopupsHolder(EndFreespinPopupComponentHolder endFreespinPopupComponentHolder, MachinePopupSharingSettings machinePopupSharingSettings)
		{
			EndFreespinPopupComponentHolder = endFreespinPopupComponentHolder;
			MachinePopupSharingSettings = machinePopupSharingSettings;
		}
	}
}
