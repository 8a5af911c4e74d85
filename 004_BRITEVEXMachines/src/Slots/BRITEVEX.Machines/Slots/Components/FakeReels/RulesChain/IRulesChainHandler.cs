/*
 * One rule step acting on a model with shared rule data; contravariant in T.
 */
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain
{
    public interface IRulesChainHandler<in T>
    {
        void Process(T model, IRuleData data);
    }
}
