namespace BRITEVEX.ChoosePromo.API.Dto
{
    public class PollConfigDataDto
    {
        public string background;
        public string triggerType;
        // the name of the popup a poll is shown in (the trivia teaser's "trivia_teaser_1".."_3")
        public string name;
    }
}
