/*
 * Poll returned by the get-poll calls: its choices, choice limit, voting flags, display data and
 * asset ID.
 */
namespace BRITEVEX.ChoosePromo.API.Dto
{
    public class PollConfigDto
    {
        public string id;
        public int choicesLimit;
        public ChoiceVariantDto[] choices;
        public bool hasVoted;
        public bool hasDefaultChoices;
        public PollConfigDataDto data;
        public string assetId;
    }
}
