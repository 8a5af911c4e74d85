/*
 * Opens the wheel scatter popup whenever the state machine enters the Scatter state, and turns its
 * result into the next step. Free-spin results are written into the current spin response, which
 * is then passed to DoStart. A bonus-game result raises a bonus start event. Errors and popups
 * that did not complete resume the state machine. The handler is attached in OnStart and detached
 * in OnStop.
 */
using Core.Controllers.Infra.Events;
using SYDENOR.Common.UI;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component;
using BRITEVEX.Machines.Settings;
using SYDENOR.Common.View;
using Evtero.Scene.V3;
using System;
using ReelsEngine.BaseGame.StateMachine.States;

namespace BRITEVEX.Machines.Slots.Games.Common
{
	internal class WheelScatterBonusPopupComponent : SlotComponentBase
	{
		private readonly IOverlayFactory _loadingOverlayFactory;
		private readonly ScatterMinigameRequestorComponent _minigameRequestorComponent;
		private readonly IPromotionEnabledProvider _promotionEnabledProvider;
		private readonly MachinePopupSharingSettings _machinePopupSharingSettings;

		public WheelScatterBonusPopupComponent(IOverlayFactory loadingOverlayFactory,
			ScatterMinigameRequestorComponent minigameRequestorComponent,
			PromotionsRepositoryComponent promotionsRepositoryComponent, MachinePopupSharingSettings machinePopupSharingSettings)
		{
			_loadingOverlayFactory = loadingOverlayFactory;
			_minigameRequestorComponent = minigameRequestorComponent;
			_promotionEnabledProvider = promotionsRepositoryComponent;
			_machinePopupSharingSettings = machinePopupSharingSettings;
		}

		protected override void OnInitialize()
		{
			SetViewContext(GameViewContext);
		}

		protected override void OnStart()
		{
			StateMachine.Scatter.ParamedEntered += ShowPopup;
		}

		protected override void OnStop()
		{
			StateMachine.Scatter.ParamedEntered -= ShowPopup;
		}

		/// <summary>
		/// Virtual so that a derived component can supply a different popup subclass.
		/// </summary>
		protected virtual WheelScatterBonusPopup GetScatterPopup()
		{
			return MachinesUIFactory.CreateAndInitialize<WheelScatterBonusPopup>();
		}

		private async void ShowPopup(SpinResponseEx current, SpinResponseEx previous)
		{
			var popupResult = await this.CreateAndShowPopup(_loadingOverlayFactory,
				() =>
				{
					// The popup receives the shared requestor and this component's StopToken, so
					// once that token is cancelled the popup swallows its pending failure.
					return GetScatterPopup()
						.WithRequestor(_minigameRequestorComponent)
						.WithStopToken(StopToken);
				});
			if (popupResult.IsCompleted)
			{
				switch (popupResult.Result.Type)
				{
					case ScatterPopupResultType.Error:
						StateMachine.Resume();
						return;
					case ScatterPopupResultType.RegularFreespins:
					case ScatterPopupResultType.WildReelsFreespins:
						current.FreeSpinModeId = popupResult.Result.FreespinModeId;
						// Free spins add to any already counted: 3 remaining plus a 15 result
						// gives 18.
						current.FreeSpins.Count += popupResult.Result.FeaturesCount;
						current.FreeSpins.IsBegin = true;
						current.FreeSpins.IsGift = false;
						StateMachine.DoStart(current);
						break;
					case ScatterPopupResultType.BonusGame:
						var ctx = new BonusPreloaderContext(_promotionEnabledProvider, _machinePopupSharingSettings);
						DispatchBubblingEvent(new BonusGameStartEvent(ctx, true));
						// During free spins the state machine is not resumed here after the bonus
						// game starts.
						if (!GameEnvironment.SlotState.IsFreespins)
						{
							StateMachine.Resume();
						}
						break;
					default:
						// Any new ScatterPopupResultType value must be handled here, or it throws.
						throw new ArgumentOutOfRangeException();
				}
			}
			else
			{
				StateMachine.Resume();
			}
		}
	}
}
