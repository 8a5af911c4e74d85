/*
 * Builds the slot's win-animation action plans on top of the expanding-wilds builder, splicing
 * gift-icon actions from WizardOfLuckGiftIconComponent into the sequences the base class produces.
 * Scatter animation picks a branch by which gift sits on the wizard reel and, failing that, by
 * autospin or free-spin state read from SlotStateProvider. The line-animation overrides break the
 * base SequenceAction into its child list, insert the surprise-wilds action and the shared
 * WaitAction, and rebuild the series. The sound and single-line overrides add RandomWildIndex to
 * every line's wild set and pass an extended wild list in place of the caller's.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds;
using BRITEVEX.Machines.Slots.Components.Infra;

namespace BRITEVEX.Machines.Slots.Games.Game336
{
	internal class WizardOfLuckActionPlanBuilder : ExpandingWildsActionPlanBuilder
	{
		private readonly WizardOfLuckGiftIconComponent _giftIconComponent;
		private readonly SlotStateProvider _slotState;
		/// <summary>
		/// Holds the constructor's wild ids plus RandomWildIndex and the SurpriseWilds value (16);
		/// the single-line overrides use it instead of their wildIcons argument.
		/// </summary>
		private readonly List<int> _newWilds;
		
		/// <summary>
		/// One instance is reused for every plan: free-spin and regular plans set it to skip and
		/// put it first in their sequences.
		/// </summary>
		public WaitAction WaitAction
		{
			get; private set;
		}

		public WizardOfLuckActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, WizardOfLuckGiftIconComponent giftIconComponent, SlotStateProvider slotState)
			: base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
		{
			_giftIconComponent = giftIconComponent;
			_slotState = slotState;
			// Copied into a new list so the two additions below do not change the caller's
			// wildIcons.
			var wildIconIds = new int[wildIcons.Count];
			wildIcons.CopyTo(wildIconIds);
			_newWilds = wildIconIds.ToList();
			WaitAction = new WaitAction();
			_newWilds.Add(WizardOfLuckConstants.RandomWildIndex);
			_newWilds.Add((int)WizardOfLuckConstants.WizardGiftType.SurpriseWilds);
		}

		/// <summary>
		/// Ignores the win lines and configs; the bonus animation comes entirely from the gift
		/// component, given the visible reels.
		/// </summary>
		public override AbstractIntervalAction BuildBonusLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
		{
			return _giftIconComponent.BuildBonusWizardAction(viewReels);
		}

		public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
		{
			// Coin prize is tested first, so a wizard reel holding both coin prize and free spins
			// gets only the coin-prize action.
			if (viewReels[WizardOfLuckConstants.WizardReel].Contains((int)WizardOfLuckConstants.WizardGiftType.CoinPrize))
			{
				return new SeriesAction(_giftIconComponent.BuildScatterWizardAction(viewReels));
			}
			if (viewReels[WizardOfLuckConstants.WizardReel].Contains((int)WizardOfLuckConstants.WizardGiftType.FreeSpins))
			{
				var list = GetBaseActionsList(base.BuildScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds));
				// Takes the position of the second ParallelAction child of the base sequence;
				// indexing [1] throws if the base has fewer than two.
				var index = list.Where(a => a is ParallelAction).Select(a => list.IndexOf(a)).ToList()[1];
				// The rebuilt series plays the children before that index, then the wizard action
				// in parallel with that child, then the last child followed by the one before it.
				return new SeriesAction(
					new SeriesAction(list.GetRange(0, index)),
					new ParallelAction(
						_giftIconComponent.BuildScatterWizardAction(viewReels),
						list[index]),
					list[list.Count - 1],
					list[list.Count - 2]);
			}
			if (_slotState.IsAutospins)
			{
				return BuildAutoSpinsLineAnimation(winLines, viewReels, config, sounds);
			}
			if (_slotState.IsFreespins)
			{
				return BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds);
			}
			return BuildRegularLineAnimation(winLines, viewReels, config, sounds);
		}

		public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
		{
			var baseAction = base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds);
			var wizardSurprise = _giftIconComponent.BuildSurpriseWildsWizardAction(viewReels);
			// When surprise wilds are on the wizard reel, the wizard action plays before the whole
			// base animation.
			if (ActionPreceedsWilds(viewReels))
			{
				return new SeriesAction(
					wizardSurprise,
					baseAction);
			}
			if (baseAction is EmptyAction)
			{
				return new SeriesAction(
					baseAction,
					_giftIconComponent.BuildSurpriseWildsWizardAction(viewReels));
			}
			// Example: base children [A, B, C] become [A, B, S, C] after the insert at 2, then
			// [Wait, A, B, S, C]; this needs a SequenceAction with at least two children.
			WaitAction.Skip = true;
			var actionsList = GetBaseActionsList(baseAction);
			actionsList.Insert(2, _giftIconComponent.BuildSurpriseWildsWizardAction(viewReels));
			actionsList.Insert(0, WaitAction);
			return new SeriesAction(actionsList);
		}

		public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
		{
			var wizardSurprise = _giftIconComponent.BuildSurpriseWildsWizardAction(viewReels);
			// Icons 18 to 26 and the SurpriseWilds value are rewritten to RandomWildIndex before
			// the base builds lines, so a reel [5, 20, 16] becomes [5, 13, 13]; the unmapped
			// viewReels still drive the gift checks.
			var newViewReels = viewReels.Select(viewReel => viewReel.Select(i => WizardOfLuckConstants.IconsToBecomeWild.Contains(i) || i == (int)WizardOfLuckConstants.WizardGiftType.SurpriseWilds ? WizardOfLuckConstants.RandomWildIndex : i).ToList()).ToList();
			var baseAction = base.BuildRegularLineAnimation(winLines, newViewReels, config, sounds);
			WaitAction.Skip = true;
			if (ActionPreceedsWilds(viewReels))
			{				
				return new SeriesAction(
					WaitAction,
					wizardSurprise,
					baseAction);
			}
			var actionsList = GetBaseActionsList(baseAction);
			// With base children [A, B] the result is [Wait, A, S, B].
			actionsList.Insert(1, wizardSurprise);
			actionsList.Insert(0, WaitAction);
			return new SeriesAction(actionsList);
		}

		public override void ProcessSingleLineAnimations(List<AbstractIntervalAction> actions, AbstractIntervalAction blinkAction, IReelsLinesObject renderer, AnimationLinesData animationData, FastString animation, float blinkDuration, int blinkIterations, List<int> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels)
		{
			AddRandomWildToWilds(animationData);
			// _newWilds replaces the wildIcons argument, which is otherwise unused here.
			base.ProcessSingleLineAnimations(actions, blinkAction, renderer, animationData, animation, blinkDuration, blinkIterations, _newWilds, wildEnumerator, viewReels);
		}

		public override void ProcessSingleLinesSound(List<AbstractIntervalAction> actions, AnimationLinesData animationData, FastString animation, float blinkDuration, int blinkIterations, List<int> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels)
		{
			AddRandomWildToWilds(animationData);
			base.ProcessSingleLinesSound(actions, animationData, animation, blinkDuration, blinkIterations, _newWilds, wildEnumerator, viewReels);
		}

		/// <summary>
		/// Appends to each entry's Wilds without checking for an existing copy, so a second call on
		/// the same data adds the id again.
		/// </summary>
		private static void AddRandomWildToWilds(AnimationLinesData animationData)
		{
			foreach (var item in animationData)
			{
				item.Wilds.Add(WizardOfLuckConstants.RandomWildIndex);
			}
		}

		private static List<AbstractIntervalAction> GetBaseActionsList(AbstractIntervalAction action)
		{
			// Casts to SequenceAction, throwing if the base returned any other action type, and
			// keeps the action half of each child tuple.
			return ((SequenceAction)action).ChildActions.Select(a => a.Item2).ToList();
		}

		private static bool ActionPreceedsWilds(List<List<int>> viewReels)
		{
			return viewReels[WizardOfLuckConstants.WizardReel].Any(i => i == (int)WizardOfLuckConstants.WizardGiftType.SurpriseWilds);
		}

		public override AbstractIntervalAction StartLineSound(AnimationLinesData animationData, FastString animation, float blinkDuration, int blinkIterations, IReelSoundModel sounds, List<int> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels)
		{
			var actions = new List<AbstractIntervalAction> { Sounds.FadeStop(sounds.GetStartSpinSound()) };
			// Indexing [0] requires at least one entry; winning-lines sound is built only for that
			// first entry and only when its batch is non-empty.
			if (animationData[0].LinesBatch.Count != 0)
			{
				ProcessWinningLinesSound(actions, animationData[0], blinkDuration, blinkIterations, sounds, wildIcons, wildEnumerator, viewReels);
			}
			// This virtual call reaches the override above, so the wildIcons passed here is
			// swapped for _newWilds.
			ProcessSingleLinesSound(actions, animationData, animation, blinkDuration, blinkIterations, wildIcons, wildEnumerator, viewReels);
			return actions.Count > 0 ? new SequenceAction(actions) : (AbstractIntervalAction) new EmptyAction();
		}
	}
}
