/*
 * Converts the default, non data-driven slot component set to multi-engine. It does this in
 * Configure rather than in Register. It removes the action plan builder and adds a response
 * holder, then swaps the state, sticky wild, anticipator, reel, icon, line, sound, N-in-row popup
 * and animation components for multi-engine versions. The fake anticipator activator is also
 * aliased to the multi-engine activator base type.
 */
namespace BRITEVEX.Machines.Slots.Info
{
	using BRITEVEX.Machines.Slots.Components;
	using BRITEVEX.Machines.Slots.Components.Infra;
	using BRITEVEX.Machines.Slots.Components.MultiEngine;
	using BRITEVEX.Machines.Slots.Components.MultiEngine.Animations;
	using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;
	using BRITEVEX.Machines.Slots.Games.Common;
	using BRITEVEX.Machines.Slots.Games.Common.Features;
	using BRITEVEX.Machines.Slots.Games.Common.SlotState;

	internal class MultiEngineSlotComponents : DefaultSlotComponents
	{
		#region Constructors and Destructors

		public MultiEngineSlotComponents(ComponentFactory controllerContext, SlotContext slotContext = null)
			: base(controllerContext, slotContext)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Overrides Configure without calling base, so every change here runs in place of the base
		/// configuration, on the components registered beforehand.
		/// </summary>
		protected override void Configure()
		{
			this.Append<MultiEngineResponseHolderComponent>();
			// ActionPlanBuilderComponent is removed without a replacement in this set.
			this.Remove<ActionPlanBuilderComponent>();
			this.Remove<StickyWildWithPromoComponent>();
			this.AppendAs<MultiEngineStickyWildComponent, StickyWildComponent>();

			this.Replace<SlotStateComponent, MultiEngineSlotStateComponent>(false);
			this.Replace<AnticipatorActivatorComponent, MutliEngineFakeAnticipatorActivatorComponent>();
			this.Replace<FreeSpinsBackgroundComponent, MultiEngineFreeSpinsBackgroundComponent>();
			this.Replace<ReelConfigComponent, MultiEngineReelConfigComponent>();
			this.Replace<IconEnumeratorComponent, MultiEngineIconEnumeratorComponent>();
			this.Replace<IconRenderObjectComponent, MultiEngineIconRenderObjectComponent>();
			this.Replace<AnimIconRenderObjectComponent, MultiEngineAnimIconRenderObjectComponent>();
			this.Replace<GameStateMachineComponent, MultiEngineGameStateMachineComponent>();
			this.Replace<LineModelComponent, MultiEngineLineModelComponent>();
			this.Replace<LineRendererComponent, MultiEngineLineRendererComponent>();
			this.Replace<ReelEngineComponent, MultiEngineReelEngineComponent>();
			this.Replace<ReelSoundModelComponent, MultiEngineReelSoundModelComponent>();
			// Unlike the data-driven multi-engine set, this one swaps the regular spin, free spin,
			// scatter and bonus animation components for multi-engine versions.
			this.Replace<Components.Animations.RegularSpinAnimationComponent, MultiEngineRegularSpinAnimationComponent>();
			this.Replace<Components.Animations.FreespinAnimationComponent, MultiEngineFreeSpinAnimationComponent>();
			this.Replace<Components.Animations.ScatterAnimationComponent, MultiEngineScatterAnimationComponent>();
			this.Replace<Components.Animations.BonusAnimationComponent, MultiEngineBonusAnimationComponent>();
			this.Replace<Components.PopupsComponents.LobbyPopups.NInRowPopupComponent, MultiEngineNInRowPopupComponent>();

			// Lets lookups of MultiEngineAnticipatorActivatorComponentBase resolve to the fake
			// activator installed above.
			this.SetAliases(typeof(MutliEngineFakeAnticipatorActivatorComponent),
				typeof(MultiEngineAnticipatorActivatorComponentBase));
		}

		#endregion
	}
}
