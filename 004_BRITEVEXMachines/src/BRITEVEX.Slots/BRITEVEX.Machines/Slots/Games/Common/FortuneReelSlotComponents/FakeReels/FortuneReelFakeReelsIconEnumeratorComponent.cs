/*
 * Feeds the idle fake reels with symbols and keeps the upper reels' tall-symbol entities in line
 * with the current middle-reel mode. The initial reels come from the mode provider after the mode
 * is chosen from the current total bet. When the provider raises its update event, the static mode
 * on the middle-reel rule is set first. Entities are then replaced reel group by reel group. The
 * enumerator corrects symbols by drawing a random id from the regular-mode replacement source.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using ReelsEngine;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.FakeReels;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.EntityReplacement;
using BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.ViewReels;
using BRITEVEX.Machines.Networking.Model;
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.FakeReels
{
	public class FortuneReelFakeReelsIconEnumeratorComponent : FakeReelsIconEnumeratorComponent
	{
		private readonly BetManager _betManager;
		private readonly FortuneReelModeViewReelProviderComponent _modeViewReelProviderComponent;

		public FortuneReelFakeReelsIconEnumeratorComponent(Game game, BetManager betManager, IBetRange betRange, FortuneReelModeViewReelProviderComponent modeViewReelProviderComponent, PromotionsRepositoryComponent promotionEnabledProvider)
			: base(game, promotionEnabledProvider, betRange)
		{
			_betManager = betManager;
			_modeViewReelProviderComponent = modeViewReelProviderComponent;
		}

		protected override IIconEnumerator CreateIconEnumerator()
		{
			var viewReelsSize = FakeReelsConfig.ReelsConfigProvider.GetReelSetSize();
			var replacementSource = FakeReelsConfig.ReelsConfigProvider.GetReplacementSource(RulesConfig.ReelsModeType.Regular);
			// The correction function ignores its argument and returns a uniformly random element
			// of the replacement source.
			return new FortuneReelSymbolEnumerator(viewReelsSize.Width, viewReelsSize.Height, Params.Symbols, _ => replacementSource[Random.Next(0, replacementSource.Count)]);
		}

		protected override List<List<int>> GetInitialReels()
		{
			// Selects the feature whose minimum total bet is the floor of the current total bet.
			// Its trigger id decides the middle-reel mode.
			var defaultFeature = StartGameResponse.ConfigTriggers.GetMinTotalBetCollection().GetFeatureByFloorTotalBet(_betManager.TotalBet);
			// The mode is updated before the view reels so the reels are resolved under the right
			// mode. The provider's resulting CurrentViewReels is what gets returned.
			_modeViewReelProviderComponent.UpdateMiddleReelMode(defaultFeature.TriggerId);
			_modeViewReelProviderComponent.UpdateViewReels(FakeReelsConfig.ReelsConfigProvider.GetStartViewReelsSource());
			return _modeViewReelProviderComponent.CurrentViewReels;
		}

		protected override bool HandleEvent(IEvent e)
		{
			if (e.IsSimpleEvent("FortunesModeViewReelProviderUpdatedEvent"))
			{
				// Sets the mode shared by every middle-reel rule instance, because the field is
				// static. The next rule run therefore uses the new mode.
				FortuneReelReplaceMiddleReelRule.SetMode(_modeViewReelProviderComponent.CurrentMiddleReelMode);
				ReplaceIconsEntities();
				// The base handler is not called for this event.
				return false;
			}

			return base.HandleEvent(e);
		}

		/// <summary>
		/// Three passes run in order. Tall reels other than 0 use the full tall source with a 1x2
		/// mask. Reel 0 uses that source minus id 22. Reel 2 runs last: in Fortune mode it uses a
		/// 1x1 mask with the small-icon source, otherwise the tall mask and tall source again.
		/// </summary>
		private void ReplaceIconsEntities()
		{
			var tallMaskSize = new Size(1, 2);
			var replacingTallIconsSource = FortuneReelConstants.ReplacingTallIconsSource;
			var reelsIdWithoutFirst = FortuneReelConstants.ReelsIdWithTallIcons.Except(new[] { 0 }).ToArray();
			var replacingTallIconsSourceWithoutJackpot = replacingTallIconsSource.Except(new[] { 22 }).ToArray();
			ReplaceIconsEntitiesOnUpperReels(tallMaskSize, reelsIdWithoutFirst, replacingTallIconsSource);
			ReplaceIconsEntitiesOnUpperReels(tallMaskSize, new[] { 0 }, replacingTallIconsSourceWithoutJackpot);
			if (_modeViewReelProviderComponent.CurrentMiddleReelMode == FortuneReelMiddleReelMode.Fortune)
			{
				tallMaskSize = new Size(1, 1);
				replacingTallIconsSource = FortuneReelConstants.ReplacingSmallIconsSource;
			}
			ReplaceIconsEntitiesOnUpperReels(tallMaskSize, new[] { 2 }, replacingTallIconsSource);
		}

		private void ReplaceIconsEntitiesOnUpperReels(Size size, int[] reelsIds, int[] replacingIconsSource)
		{
			new ReplaceIconsEntitiesOnUpperReelsCommand(GameEnvironment.ReelEngine, Random, size, reelsIds, replacingIconsSource).Execute();
		}
	}
}
