/*
 * Adds a balance check in front of each paid spin in the multi-engine state machine. Free spins
 * and respins always go straight to the base spin; otherwise the composite total bet validator
 * decides. A failed check raises out-of-coins, locks the bottom panel and cheat area, awaits the
 * low-balance popup, then unlocks both.
 */
using System;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
	/// <summary>
	/// State machine with validation on spin start
	/// </summary>
	[Obsolete("use MultiGameStateMachineWithFeatureManagerComponent instead")]
	public class MultiEngineDataDrivenGameStateMachineWithValidatorComponent : MultiEngineDataDrivenGameStateMachineComponent
	{
		private readonly ICompositeTotalBetValidator _compositeTotalBetValidator;
		private readonly ICompositeTotalBetShowLowBalancePopup _compositeTotalBetShowLowBalancePopup;

		public MultiEngineDataDrivenGameStateMachineWithValidatorComponent(ServiceComponentsHolder serviceComponentsHolder,
			MultiEngineServiceComponentsHolder multiEngineServiceComponentsHolder, IAnalyzeResponse featureBuilderComponent,
			ICompositeTotalBetValidator compositeTotalBetValidator, ICompositeTotalBetShowLowBalancePopup compositeTotalBetShowLowBalancePopup,
			ICommandFactory commandFactory, FeatureManagerComponent featureManagerComponent)
			: base(serviceComponentsHolder,
				multiEngineServiceComponentsHolder,
				featureBuilderComponent,
				commandFactory,
				featureManagerComponent)
		{
			_compositeTotalBetValidator = compositeTotalBetValidator;
			_compositeTotalBetShowLowBalancePopup = compositeTotalBetShowLowBalancePopup;
		}

		/// <summary>
		/// Check if spin is available before spin starting
		/// </summary>
		protected override async void DoSpin()
		{
			// Because of short-circuit evaluation, the validator is consulted only when neither
			// free spins nor any respin is active.
			if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAnyRespin || _compositeTotalBetValidator.IsValid())
			{
				base.DoSpin();
			}
			else
			{
				// No spin starts on this path. The panel and cheat area stay disabled until the
				// popup task completes, since re-enabling follows the await.
				_machinesEventAggregator.OutOfCoins.Raise();
				_machinesEventAggregator.DisableBottomPanel.Raise();
				_machinesEventAggregator.DisableCheatArea.Raise();

				// Because the method is async void, the caller regains control at this await and
				// cannot observe when the popup finishes.
				await _compositeTotalBetShowLowBalancePopup.ShowPopup();

				_machinesEventAggregator.EnableBottomPanel.Raise();
				_machinesEventAggregator.EnableChaetArea.Raise();
			}
		}
	}
}
