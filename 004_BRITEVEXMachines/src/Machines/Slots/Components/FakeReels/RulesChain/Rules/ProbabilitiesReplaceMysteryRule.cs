/*
 * Replaces each symbol whose id is a registered variant with a destination drawn at random by the
 * configurator. Symbols that are not variants stay untouched.
 */
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
  public class ProbabilitiesReplaceMysteryRule : AbstractRulesChainHandler<IFakeReelSet>
  {
    private readonly ProbabilitiesConfigurator _probabilitiesConfigurator;
    private readonly IReadOnlyList<int> _source;

    public ProbabilitiesReplaceMysteryRule(ProbabilitiesConfigurator configurator)
    {
      _probabilitiesConfigurator = configurator;
      // The variant list is captured once here, so variants added to the configurator after
      // construction are not matched.
      _source = _probabilitiesConfigurator.GetVariants();
    }
    
    public override void Process(IFakeReelSet model, IRuleData data)
    {
      Replace(model);
    }

    private void Replace(IFakeReelSet model)
    {
      // Each matching symbol gets its own draw, so two symbols with the same variant id can end up
      // with different destinations.
      foreach (var symbolInfo in model.SelectMany(reel => reel.Where(
        symbol => _source.Any(id => id == symbol.Id))))
      {
        symbolInfo.Id = _probabilitiesConfigurator.GetRandomDestinationForVariant(symbolInfo.Id);
      }
    }
  }
}
