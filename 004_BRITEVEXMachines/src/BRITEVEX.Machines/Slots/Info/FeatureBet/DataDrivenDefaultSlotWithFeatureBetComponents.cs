/*
 * Extends the data-driven default slot registration with feature-bet support. It adds a composite
 * total bet validator and a low-balance popup component, each exposed under its contract interface
 * through SetAliases. It also swaps the balance component and the game state machine for
 * feature-bet and validating versions, and exchanges the old regular spin animation for the new
 * one.
 */
namespace BRITEVEX.Machines.Slots.Info.FeatureBet
{
	using System;using BRITEVEX.Machines.Slots.Components;
	using BRITEVEX.Machines.Slots.Components.FeatureBet;
	using BRITEVEX.Machines.Slots.Components.Infra;
	using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
	using BRITEVEX.Machines.Slots.Games.Common;
	using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet;
	using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
	using BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents;

	[Obsolete("use DefaultSlotWithFeatureManagerComponents instead")]
	internal class DataDrivenDefaultSlotWithFeatureBetComponents : DataDrivenDefaultSlotComponents
	{
		public DataDrivenDefaultSlotWithFeatureBetComponents(ComponentFactory controllerContext, SlotContext slotContext = null) :
			base(controllerContext, slotContext)
		{
		}

		protected override void Register()
		{
			// The base registration runs first, so the Replace and Remove calls below act on
			// components it has already registered.
			base.Register();

			this.Append<CompositeTotalBetValidatorComponent>();
			this.SetAliases(typeof(CompositeTotalBetValidatorComponent), typeof(ICompositeTotalBetValidator));

			this.Append<CompositeTotalBetShowLowBalancePopupComponent>();
			this.SetAliases(typeof(CompositeTotalBetShowLowBalancePopupComponent), typeof(ICompositeTotalBetShowLowBalancePopup));

			this.Replace<BalanceComponent, FeatureBetBalanceComponent>();
			this.Replace<DataDrivenGameStateMachineComponent, DataDrivenStateMachineWithValidatorComponent>(false);

			// The old animation component is removed and the new one is appended, rather than
			// substituted in place.
			this.Remove<DataDrivenRegularSpinAnimationComponentOld>();
			this.Append<DataDrivenRegularSpinAnimationComponent>();
		}
	}
}
