/*
 * Chain rule over a fake reel set that adds a symbol type to every symbol whose id equals the
 * configured icon id, across all reels and positions. The rule data argument is ignored.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.FakeReelRules
{
    using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
    using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain;
    using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

    public class ApplySymbolTypeRule : AbstractRulesChainHandler<IFakeReelSet>
    {
	    private readonly int _iconId;
	    private readonly SymbolTypes _type;

		public ApplySymbolTypeRule(int iconId, SymbolTypes type)
        {
	        _iconId = iconId;
	        _type = type;
		}
        public override void Process(IFakeReelSet model, IRuleData data)
        {
	        ApplySymbolType(model);
        }

        private void ApplySymbolType(IFakeReelSet model)
        {
	        for (int i = 0; i < model.Count; i++)
	        {
		        for (int j = 0; j < model[i].Count; j++)
		        {
			        // Matching is by id only, so each occurrence gets the type; e.g. an icon that
			        // appears on three reels has the type added three times, once per symbol.
			        if(model[i][j].Id == _iconId)
			        {
					model[i][j].AddType(_type);
		            }
		        }
	        }
        }
    }
}
