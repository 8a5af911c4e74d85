/*
 * Mirrors the single-engine feature-bet registration on top of the multi-engine data-driven
 * component set. It appends the composite total bet validator and low-balance popup, each aliased
 * to its contract interface. It then replaces the balance component, swaps the multi-engine state
 * machine for its validating variant, and exchanges the old regular spin animation for the new
 * one.
 */
namespace BRITEVEX.Machines.Slots.Info.FeatureBet
{
	using System;using BRITEVEX.Machines.Slots.Components;
	using BRITEVEX.Machines.Slots.Components.FeatureBet;
	using BRITEVEX.Machines.Slots.Components.Infra;
	using BRITEVEX.Machines.Slots.Components.MultiEngine;
	using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
	using BRITEVEX.Machines.Slots.Games.Common;
	using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet;
	using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
	using BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents;
	using BRITEVEX.Machines.Slots.Info;

	[Obsolete("use MultiDefaultSlotWithFeatureManagerComponents instead")]
	public class MultiEngineDataDrivenDefaultSlotWithFeatureBetComponents : MultiEngineDataDrivenDefaultSlotComponents
	{
		public MultiEngineDataDrivenDefaultSlotWithFeatureBetComponents(ComponentFactory controllerContext, SlotContext slotContext = null) :
			base(controllerContext, slotContext)
		{
		}

		protected override void Register()
		{
			// Must come first: the Replace calls below expect the multi-engine state machine and
			// balance component that the base set registers.
			base.Register();
			
			this.Append<CompositeTotalBetValidatorComponent>();
			this.SetAliases(typeof(CompositeTotalBetValidatorComponent), typeof(ICompositeTotalBetValidator));

			this.Append<CompositeTotalBetShowLowBalancePopupComponent>();
			this.SetAliases(typeof(CompositeTotalBetShowLowBalancePopupComponent), typeof(ICompositeTotalBetShowLowBalancePopup));

			this.Replace<BalanceComponent, FeatureBetBalanceComponent>();
			// Targets the multi-engine state machine because the base class has already replaced
			// the data-driven one with it.
			this.Replace<MultiEngineDataDrivenGameStateMachineComponent, MultiEngineDataDrivenGameStateMachineWithValidatorComponent>(false);

			this.Remove<DataDrivenRegularSpinAnimationComponentOld>();
			this.Append<DataDrivenRegularSpinAnimationComponent>();
		}
	}
}
