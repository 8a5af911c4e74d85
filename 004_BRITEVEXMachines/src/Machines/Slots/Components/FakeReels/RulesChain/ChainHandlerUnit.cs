/*
 * Pairs one rule handler with an optional set of named parameter builders. Before the handler
 * runs, the builders turn the chain's shared data into the handler's own data.
 */
using System.Collections.Generic;
using Evtero.Ext;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain
{
  public class ChainHandlerUnit<T>
  {
    private readonly IRulesChainHandler<T> _handler;
    private readonly Dictionary<string, IRuleParamsBuilder> _builders;

    public ChainHandlerUnit(IRulesChainHandler<T> handler, Dictionary<string, IRuleParamsBuilder> builders = null)
    {
      _handler = handler;
      _builders = builders;
    }

    public IRulesChainHandler<T> Handler => _handler;

    /// <summary>
    /// Returns null when there are no builders or no source. Otherwise it returns a new RuleData
    /// with one entry per non-null builder, keyed by that builder's name. For example, builders
    /// {"BetRangeId": b} give data holding "BetRangeId" = b.Build(source).
    /// </summary>
    public IRuleData BuildRuleData(IRuleData source)
    {
      IRuleData result = null;
      if (_builders != null && source != null)
      {
        result = new RuleData();
        foreach (var builder in _builders)
        {
          var value = builder.Value;
          if (value != null)
          {
            result.SetDataValue(builder.Key, value.Build(source));
          }
        }
      }
      
      return result;
    }
  }
}
