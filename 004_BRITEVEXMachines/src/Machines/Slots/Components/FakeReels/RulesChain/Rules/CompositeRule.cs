/*
 * Runs each child rule in array order on the same model and data, then calls the base Process,
 * which does nothing.
 */
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
  public class CompositeRule : AbstractRulesChainHandler<IFakeReelSet>
  {
    private readonly IRulesChainHandler<IFakeReelSet>[] _rules;

    public CompositeRule(params IRulesChainHandler<IFakeReelSet>[] rules)
    {
      _rules = rules;
    }

    public override void Process(IFakeReelSet model, IRuleData data)
    {
      foreach (var handler in _rules)
      {
        handler.Process(model, data);
      }

      base.Process(model, data);
    }
  }
}
