/*
 * Wraps the source's model and rule data in a DefaultRulesChain; FakeReelsProvider then adds a
 * handler unit for each rule and calls Process on it.
 */
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models.Builders;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders
{
    public class DefaultRulesChainBuilder : IRulesChainBuilder
    {
        #region IBuilder
        public IRulesChain<IFakeReelSet> Build(RulesChainSource<IFakeReelSet> source)
        {
            return new DefaultRulesChain<IFakeReelSet>(source.Model, source.Data);
        }
        #endregion
    }
}
