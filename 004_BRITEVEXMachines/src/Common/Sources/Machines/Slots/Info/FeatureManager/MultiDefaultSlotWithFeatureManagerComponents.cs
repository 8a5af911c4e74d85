/*
 * Turns the multi-engine feature-bet component set into a feature-manager set. It mirrors the
 * single-engine feature-manager registration, using multi-engine state machine, slot state and
 * reel engine components. It also re-registers BonusComponent as IIgnoreBonusGame, adds a minigame
 * component, and keeps the multi-engine N-in-row popup hidden during free spins.
 */
namespace BRITEVEX.Machines.Slots.Info.FeatureManager
{
	using BRITEVEX.Machines.Slots.Components.Composite;
	using BRITEVEX.Machines.Slots.Components.DefaultReelsEngine;
	using BRITEVEX.Machines.Slots.Components.Infra;
	using BRITEVEX.Machines.Slots.Components.MultiEngine;
	using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
	using BRITEVEX.Machines.Slots.Games.Common;
	using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component;
	using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.FeatureManager;
	using BRITEVEX.Machines.Slots.Games.Common.SlotState;
	using BRITEVEX.Machines.Slots.Info.FeatureBet;

	public class MultiDefaultSlotWithFeatureManagerComponents : MultiEngineDataDrivenDefaultSlotWithFeatureBetComponents
	{
		#region Constructors and Destructors

		public MultiDefaultSlotWithFeatureManagerComponents(ComponentFactory controllerContext, SlotContext slotContext = null)
			: base(controllerContext, slotContext)
		{
		}

		#endregion

		#region Methods

		protected override void Register()
		{
			base.Register();

			// The validating multi-engine state machine being replaced is the one
			// MultiEngineDataDrivenDefaultSlotWithFeatureBetComponents installs during
			// base.Register.
			this.Replace<MultiEngineDataDrivenGameStateMachineWithValidatorComponent, MultiEngineGameStateMachineWithFeatureManagerComponent>(false);
			this.Remove<EndBonusCompositeResponseEventHandler>();
			this.Remove<IIgnoreBonusGame>();
			this.AppendAs<BonusComponent, IIgnoreBonusGame>();
			// SlotStateComponent is removed by that type, and a multi-engine default slot state
			// component is appended in its place.
			this.Remove<SlotStateComponent>();
			this.Append<MultiEngineDefaultSlotStateComponent>();
			this.Append<MinigameComponent>();

			// The multi-engine reel engine being swapped here was itself installed by
			// MultiEngineDataDrivenDefaultSlotComponents.
			this.Replace<MultiEngineReelEngineComponent, DefaultMultiEngineReelEngineComponent>();
			this.InnerConfigure();
		}

		private void InnerConfigure()
		{
			this.Configure<MultiEngineNInRowPopupComponent>(c =>
				{
					c.ShowDuringFreeSpins = false;
				});
		}

		#endregion
	}
}
