using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders
{
    /// <summary>
    /// Builds the chain of rules that is run over a fake reel set (FakeReelsProvider adds the rule units to it).
    /// </summary>
    public interface IRulesChainBuilder
    {
        IRulesChain<IFakeReelSet> Build(RulesChainSource<IFakeReelSet> source);
    }
}
