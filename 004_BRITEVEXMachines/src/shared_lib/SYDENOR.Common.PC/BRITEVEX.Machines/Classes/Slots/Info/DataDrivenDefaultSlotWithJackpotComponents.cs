/*
 * Registers the component set of a data-driven slot on top of DefaultSlotComponents. Register
 * first runs the base registration, then adds data-driven animation, reel action, jackpot and
 * bet-mode components, exposing some under interface aliases. It then drops the base action plan
 * and animation components and swaps several others for data-driven or response-based variants.
 * Configure is left empty, and slot type registration is left to the base.
 */
using Autofac;
using BRITEVEX.Machines.Networking.Components;
using BRITEVEX.Machines.Networking.Interfaces;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.PostponedEmotionSounds;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior;

namespace BRITEVEX.Machines.Slots.Info
{
	/// <summary>
	/// The Obsolete attribute makes any use of this type raise a compiler warning naming the
	/// replacement class.
	/// </summary>
	[System.Obsolete("use DataDrivenDefaultSlotWithFeatureBetComponents instead")]
	public class DataDrivenDefaultSlotComponents : DefaultSlotComponents
	{
		public DataDrivenDefaultSlotComponents(ComponentFactory controllerContext, SlotContext slotContext = null) 
                : base(controllerContext, slotContext)
		{
		}

		protected override void Register()
		{
			// Runs first, so the Remove and Replace calls below act on the set the base builds.
			base.Register();

			AppendAs(typeof(StartGameConfigComponent), typeof(IStartGameConfig));
			AppendAs(typeof(JackpotComponent), typeof(IJackpot));
			AppendAs(typeof(FeatureBuilderComponent), typeof(IAnalyzeResponse));

			Append(typeof(DataDrivenBonusAnimationComponent));
			Append(typeof(DataDrivenScatterAnimationComponent));
			Append(typeof(DataDrivenRegularSpinAnimationComponentOld));
			Append(typeof(DataDrivenFreeSpinsAnimationComponent));
			Append(typeof(DataDrivenSpinAnimationComponent));

			// A stub bet range is registered and then aliased as IBetRange.
			Append(typeof(StubBetRangeComponent));
			SetAliases(typeof(StubBetRangeComponent), typeof (IBetRange));

			Append(typeof(ReelsAnimationBuilderComponent));
			Append(typeof(ReelsActionSourceComponent));
			Append(typeof(ReelsActionDataBuilderComponent));
            Append(typeof(Components.PopupsComponents.LobbyPopups.CashLinkJackpotComponent));
			Append(typeof(BetModeSwitcherComponent));

			Remove(typeof(ActionPlanBuilderComponent));

			Remove(typeof(BonusAnimationComponent));
			Remove(typeof(ScatterAnimationComponent));
			Remove(typeof(RegularSpinAnimationComponent));
			Remove(typeof(FreespinAnimationComponent));

			Replace(typeof(EmotionsGameComponent), typeof(PostponedEmotionSoundsComponent), false);

			Replace(typeof(IconModelComponent), typeof(DividedIconModelComponent), false);
			Replace(typeof(GameStateMachineComponent), typeof(DataDrivenGameStateMachineComponent), false);
			Replace(typeof(EndBonusCompositeEventHandler), typeof(EndBonusCompositeResponseEventHandler), false);
		}

		/// <summary>
		/// Because this override has an empty body and does not call the base, no base
		/// configuration runs for this type.
		/// </summary>
		protected override void Configure()
		{
		}

		/// <summary>
		/// Adds nothing beyond the base registration.
		/// </summary>
		protected override void RegisterSlotTypesInternal(ContainerBuilder containerBuilder)
		{
			base.RegisterSlotTypesInternal(containerBuilder);
		}
	}
}
