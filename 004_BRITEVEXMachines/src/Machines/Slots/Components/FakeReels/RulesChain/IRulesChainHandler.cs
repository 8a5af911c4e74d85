/*
 * Base rule handler whose Process does nothing, so subclasses override only what they need.
 */
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain
{
  public abstract class AbstractRulesChainHandler<T> : IRulesChainHandler<T>
  {
    public virtual void Process(T model, IRuleData data)
    {
    }
  }
}
