/*
 * Remaps symbol ids reel by reel using a per-reel old-to-new map taken from the rule data under
 * the configured key. Without such data the set is unchanged.
 */
using System.Linq;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
    public class ReplaceSymbolBySymbolPerReelRule : AbstractRulesChainHandler<IFakeReelSet>
    {
        private readonly string _key;

        public ReplaceSymbolBySymbolPerReelRule(string key = "SymbolBySymbolPerReelReplace")
        {
            _key = key;
        }

        public override void Process(IFakeReelSet model, IRuleData data)
        {
            Replace(model, data);
        }

        private void Replace(IFakeReelSet model, IRuleData data)
        {
            var iconReplaceDto = data.GetDataValue(_key) as SymbolBySymbolPerReelDto;
            if (iconReplaceDto != null)
            {
                for (var i = 0; i < model.Count; i++)
                {
                    var reel = model[i];
                    // MappingPerReel is indexed by reel position and needs an entry for every
                    // model reel.
                    var iconReplaceReelDto = iconReplaceDto.MappingPerReel[i].OldToNewIdsMap;
                    var targetIconsInfo = reel.Where(symbol => iconReplaceReelDto.ContainsKey(symbol.Id));
                    // Each symbol is tested once as the lazy filter advances, so a chain such as 1
                    // to 2 and 2 to 3 turns a 1 into 2, not 3.
                    foreach (var sym in targetIconsInfo)
                    {
                        sym.Id = iconReplaceReelDto[sym.Id];
                    }
                }
            }
        }
    }
}
