/*
 * Contract that builds a rules chain over fake reel sets from a rules chain source of the same
 * element type.
 */
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders
{
    public interface IRulesChainBuilder
    {
        IRulesChain<IFakeReelSet> Build(RulesChainSource<IFakeReelSet> source);
    }
}
