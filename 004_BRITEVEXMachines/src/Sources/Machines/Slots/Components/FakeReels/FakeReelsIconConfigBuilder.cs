using System;
using System.Collections.Generic;
using System.Linq;
using Linq.Extras;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig;
using BRITEVEX.Machines.Slots.Components.FakeReels.IconEnumeratorProviders;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models.Builders;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Condition;
using BRITEVEX.Machines.Slots.Games.Common.FakeReelRules;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.SlotEngine.Builders;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;

namespace BRITEVEX.Machines.Slots.Components.FakeReels
{
	/// <summary>
	/// Builds fake-reels configs, one per engine, for a multi-engine component from dictionary
	/// data. Default init gives each engine a config with default providers and both Regular and
	/// FreeSpin modes. The "ReplaceFakeReels" key runs CreateReplaceFakeReels, which reads the
	/// "replaceFakeReels" array once per engine. It registers parameter builders and chain handlers
	/// by rule id and by mode, and collects the reel modes that get enabled. Switch tables turn
	/// string keys into conditions, builders, rules and enum values. Unknown condition, builder or
	/// rule keys throw, while unknown mode or symbol-type keys fall back to a default value.
	/// </summary>
	public class FakeReelsIconConfigBuilder : BaseConfigBuilder<MultiEngineFakeReelsIconEnumeratorComponent>
	{
		/// <summary>
		/// Passed to the mystery-replacement builder and the symbol-replacement rule, so their
		/// random picks come from this source.
		/// </summary>
		private Random _random;

		public FakeReelsIconConfigBuilder(Random random)
		{
			// Maps the "ReplaceFakeReels" key in the inherited Builder table to
			// CreateReplaceFakeReels.
			Builder["ReplaceFakeReels"] = CreateReplaceFakeReels;
			_random = random;
		}

		protected override void DefaultConfigInit(Dictionary<string, object> data, MultiEngineFakeReelsIconEnumeratorComponent target)
		{
			// With no "enginesCount" entry this is 1, giving a single-element config array.
			var enginesCount = GetEnginesCount(data);
			var configs = new IFakeReelsConfig[enginesCount];
			for (var i = 0; i < enginesCount; i++)
			{
				// Each engine gets its own new provider and builder instances; nothing is shared
				// between configs.
				configs[i] = new FakeReelsConfig(new DefaultReelsConfigProvider(new InvertedReelsOrderRule()),
					new DefaultRulesConfigProvider(),
					new DefaultReelSetBuilder(),
					new DefaultRulesChainBuilder(),
					ReelsModeType.Regular | ReelsModeType.FreeSpin,
                    new SymbolIconEnumeratorProvider(),null);
			}
			target.Configs = configs;
		}

		private void CreateReplaceFakeReels(Dictionary<string, object> data, MultiEngineFakeReelsIconEnumeratorComponent target)
		{
			var enginesCount = GetEnginesCount(data);
			var configs = new IFakeReelsConfig[enginesCount];
			for (var i = 0; i < enginesCount; i++)
			{
				// The engine index doubles as the game field index that activeOnGameFields is
				// matched against.
				configs[i] = CreateFakeReelsConfigForGameField(data, i);
			}
			target.Configs = configs;
		}

		private FakeReelsConfig CreateFakeReelsConfigForGameField(Dictionary<string, object> data, int gameFieldIndex)
		{
			var provider = new DefaultRulesConfigProvider();
			var rules = data["replaceFakeReels"].ParseJArray();
			// Starts at None and gathers, with a bitwise OR, every reel mode that some registered
			// rule uses; the result becomes the config's enabled modes.
			var enableReelsMode = ReelsModeType.None;
			foreach (var rule in rules)
			{
				// A rule limited to other fields is skipped for this one. For example,
				// activeOnGameFields [0,2] at index 1 skips the rule, and enableReelsMode is
				// assigned Regular | FreeSpin.
				if (rule.ContainsKey("activeOnGameFields") && rule["activeOnGameFields"].GetIntArr().IndexOf(gameFieldIndex) == -1)
				{
					enableReelsMode = ReelsModeType.Regular | ReelsModeType.FreeSpin;
					continue;
				}
				var ruleId = rule["id"].Str();
				provider.AddBuilder(ruleId, CreateBuilder(rule["builderKey"].Str(), rule));
				foreach (var chain in rule["rules"].ParseJArray())
				{
					var handler = CreateRule(chain["ruleKey"].Str(), ruleId, chain);
					// The handler's mode list holds only the rule id, which ties it to the
					// parameter builder registered under that id above.
					var modes = new[] { ruleId };

					foreach (var mode in chain["modeType"].ParseJArray())
					{
						// An unrecognized reelsModeTypes string maps to None, so it adds nothing
						// to enableReelsMode, but the rule is still registered.
						var reelMode = GetReelsModeType(mode["reelsModeTypes"].Str());
						enableReelsMode |= reelMode;
						provider.AddRule(GetRulesModeType(mode["rulesModeType"].Str()), reelMode, handler, modes);
					}
				}
			}

			return new FakeReelsConfig(new DefaultReelsConfigProvider(new InvertedReelsOrderRule()),
				provider,
				new DefaultReelSetBuilder(),
				new DefaultRulesChainBuilder(),
				enableReelsMode,
                new SymbolIconEnumeratorProvider(), null);
		}

		private static ICondition CreateCondition(string key, Dictionary<string, object> data)
		{
			switch (key)
			{
				case "StartRespin":
					return new StartRespinCondition();

				case "NextSpinWillBeRespin":
					return new NextSpinWillBeRespin();
			}

			throw new Exception("Could not found condition: " + key);
		}

		private IRuleParamsBuilder CreateBuilder(string key, Dictionary<string, object> data)
		{
			switch (key)
			{
				case "ReplaceIconByFeatureState":
					return new ReplaceIconByFeatureStateBuilder();

				case "BonusGameInfo":
					return new BonusGameInfoBuilder();

				case "FakeReels":
					// This builder needs "conditionKey" and a two-dimensional int array in
					// "fakeReels"; if either key is missing, the dictionary lookup throws.
					return new FakeReelsBuilder(CreateCondition(data["conditionKey"].Str(), data), data["fakeReels"].GetDoubleIntArr());

				case "SimpleMysteryReplaceByTypeBuilder":
					return new SimpleMysteryReplaceByTypeBuilder(data["mysteryIconIds"].GetIntArr(), data["randomReplacingSource"].GetIntArr(), _random);

				case "CurrentSpinResponseBuilder":
					return new SimpleParamExtractorBuilder<SpinResponseEx>("CurrentResponse");
			}
			throw new Exception("Could not found builder: " + key);
		}

		private AbstractRulesChainHandler<IFakeReelSet> CreateRule(string key, string id, Dictionary<string, object> data)
		{
			switch (key)
			{
				case "PutReels":
					return new PutReelsRule(id);

				case "ReplaceSymbolsBySymbolChainHandler":
					return new ReplaceSymbolsBySymbolChainHandler(id);

				case "ReplaceTypeBySymbolChainHandler":
					return new ReplaceTypeBySymbolChainHandler(id);

				case "ApplySymbolTypeRule":
					return new ApplySymbolTypeRule(data["iconId"].Int(), GetSymbolType(data["symbolType"].Str()));

				case "ReplaceSymbolOnReelIfViewReelsContainsSymbol":
					// Each map entry becomes replaceIcon → triggerIcons, e.g. {replaceIcon:5,
					// triggerIcons:[1,2]} gives 5 → [1,2]. A repeated replaceIcon makes
					// ToDictionary throw ArgumentException.
					var replaceSymbolDictionary = data["replaceSymbolMap"].ParseJArray().ToDictionary(
						item => item["replaceIcon"].Int(),
						item => item["triggerIcons"].GetIntArr() as IReadOnlyList<int>);
					return new ReplaceSymbolOnReelIfViewReelsContainsSymbol(id, replaceSymbolDictionary, data["replacementSource"].GetIntArr(), _random);
			}
			throw new Exception("Could not found rule: " + key);
		}

		private static ReelsModeType GetReelsModeType(string key)
		{
			switch (key)
			{
				case "None":
					return ReelsModeType.None;

				case "Regular":
					return ReelsModeType.Regular;

				case "FreeSpin":
					return ReelsModeType.FreeSpin;
			}
			return ReelsModeType.None;
		}

		private static RulesModeType GetRulesModeType(string key)
		{
			switch (key)
			{
				case "Init":
					return RulesModeType.Init;

				case "Response":
					return RulesModeType.Response;

				case "Spin":
					return RulesModeType.Spin;
			}
			// An unknown rulesModeType registers the rule for the Init pass.
			return RulesModeType.Init;
		}

		private static SymbolTypes GetSymbolType(string type)
		{
			switch (type)
			{
				case "Mystery":
					return SymbolTypes.Mystery;
			}
			// Any type other than "Mystery" becomes Default.
			return SymbolTypes.Default;
		}

		private static int GetEnginesCount(Dictionary<string, object> data)
		{
			// Convert.ToInt32 accepts a boxed number or a numeric string for "enginesCount".
			return !data.ContainsKey("enginesCount") ? 1 : Convert.ToInt32(data["enginesCount"]);
		}
	}
}
