/*
 * Builds the rule chains that decorate fake reels for both regular and free-spin reels. At init,
 * cells with symbol 13 are first marked as stacked. Stacks then receive random tall ids and the
 * middle reel is adapted to the mode. On spin only the last two steps run. The rules are
 * registered with the "CurrentResponse" parameter, which a builder extracts as the spin response.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules;
using BRITEVEX.Machines.Slots.Games.Common.FakeReelRules;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.FakeReels
{
	public class FortuneReelRulesConfigProvider : DefaultRulesConfigProvider
	{
		private readonly Dictionary<int, int> _tallIconsMapping;
		private readonly string[] _rulesValues = new string[] { "CurrentResponse" };

		public FortuneReelRulesConfigProvider(Dictionary<int, int> tallIconsMapping)
		{
			_tallIconsMapping = tallIconsMapping;
		}

		public override void Configure()
		{
			base.Configure();
			var applySymbolTypeRule = new ApplySymbolTypeRule(13, SymbolTypes.Stacked);
			// The same rule instances are shared by the init and spin chains in both reel modes.
			var replaceStackRule = new FortuneReelReplaceStackRule(FortuneReelConstants.ReplacingTallIconsSource, _configDataSource.Random);
			var replaceMiddleReelRule = new FortuneReelReplaceMiddleReelRule(_tallIconsMapping);

			var compositeInitRule = new CompositeRule(
				applySymbolTypeRule,
				replaceStackRule,
				replaceMiddleReelRule
			);

			var compositeSpinRule = new CompositeRule(
				replaceStackRule,
				replaceMiddleReelRule
			);

			AddRule(RulesModeType.Init, ReelsModeType.Regular, compositeInitRule, _rulesValues);
			AddRule(RulesModeType.Init, ReelsModeType.FreeSpin, compositeInitRule, _rulesValues);

			AddRule(RulesModeType.Spin, ReelsModeType.Regular, compositeSpinRule, _rulesValues);
			AddRule(RulesModeType.Spin, ReelsModeType.FreeSpin, compositeSpinRule, _rulesValues);

			AddBuilder("CurrentResponse", new SimpleParamExtractorBuilder<SpinResponseEx>("CurrentResponse"));
		}
	}
}
