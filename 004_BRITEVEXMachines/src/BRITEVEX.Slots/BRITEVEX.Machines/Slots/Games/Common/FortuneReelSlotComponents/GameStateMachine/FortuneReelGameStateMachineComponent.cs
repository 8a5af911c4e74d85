/*
 * Extends the feature-manager game state machine so each spin response updates the fortune reel
 * view before the base analysis runs.
 */
using System.Threading.Tasks;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.ViewReels;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.FeatureManager;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.GameStateMachine
{
	internal class FortuneReelGameStateMachineComponent : GameStateMachineWithFeatureManagerComponent
	{
		private readonly FortuneReelModeViewReelProviderComponent _modeViewReelProviderComponent;

		public FortuneReelGameStateMachineComponent(
			ServiceComponentsHolder serviceComponentsHolder,
			IAnalyzeResponse featureBuilderComponent,
			IFeatureAvailabilityByIdProvider featureAvailabilityByIdProvider,
			IFeatureManagersUpdater featureManagersUpdater,
			IManageableFeatureProvider manageableFeatureProvider,
			ICompositeTotalBetValidator compositeTotalBetValidator,
			ICompositeTotalBetShowLowBalancePopup compositeTotalBetShowLowBalancePopup,
			FortuneReelModeViewReelProviderComponent modeViewReelProviderComponent,
			ICommandFactory commandFactory,
			FeatureManagerComponent featureManagerComponent)
			: base(
				serviceComponentsHolder,
				featureBuilderComponent,
				featureAvailabilityByIdProvider,
				featureManagersUpdater,
				manageableFeatureProvider,
				compositeTotalBetValidator,
				compositeTotalBetShowLowBalancePopup,
				commandFactory,
				featureManagerComponent)
		{
			_modeViewReelProviderComponent = modeViewReelProviderComponent;
		}

		protected override Task AnalyzeResponse(SpinResponseEx currentResponse)
		{
			// The view reels are updated before the base analysis, so the mode provider already
			// holds this response's reels during that analysis.
			_modeViewReelProviderComponent.UpdateViewReels(currentResponse.ViewReels);
			return base.AnalyzeResponse(currentResponse);
		}
	}
}
