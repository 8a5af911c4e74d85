/*
 * Extends the default rules configuration with a per-reel symbol replacement rule for spins in
 * each given reels mode. The rule's parameters come from a builder registered under "BetRangeId",
 * which reads "SelectedBetRangeIndex".
 */
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.TallyBoxBonus
{
  class TallyBoxBonusRulesConfigProvider : DefaultRulesConfigProvider
  {
    private readonly int _replaceBonusFakeIconFromIndex;
    private readonly int _replaceBonusFakeIconToIndex;
    private readonly ReelsModeType[] _reelsModeTypes;

    public TallyBoxBonusRulesConfigProvider(int replaceBonusFakeIconFromIndex, int replaceBonusFakeIconToIndex,
      ReelsModeType[] reelsModeTypes)
    {
      _replaceBonusFakeIconFromIndex = replaceBonusFakeIconFromIndex;
      _replaceBonusFakeIconToIndex = replaceBonusFakeIconToIndex;
      _reelsModeTypes = reelsModeTypes;
    }

    public override void Configure()
    {
      // The base rules are configured first, and the bet range rule is added after them.
      base.Configure();
      AddBetRangeReplaceConfiguration();
    }

    private void AddBetRangeReplaceConfiguration()
    {
      // One rule instance is shared by every reels mode in the loop.
      var replaceSymbolBySymbolRule =
        new ReplaceSymbolBySymbolPerReelRule("BetRangeId");
      var keys = new[] { "BetRangeId" };

      foreach (var reelsModeType in _reelsModeTypes)
      {
        AddRule(RulesModeType.Spin, reelsModeType, replaceSymbolBySymbolRule, keys);
      }
      
      // The builder name must match the rule key "BetRangeId" so the handler's built data carries
      // the swap map under the key the rule reads.
      AddBuilder(
        "BetRangeId",
        new TallyBoxBonusIconsReplaceBuilder("SelectedBetRangeIndex", _replaceBonusFakeIconFromIndex,
          _replaceBonusFakeIconToIndex));
    }
  }
}
