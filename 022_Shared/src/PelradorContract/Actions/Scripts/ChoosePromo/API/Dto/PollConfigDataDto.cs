/*
 * Display data of a poll: background, trigger type and name strings.
 */
namespace BRITEVEX.ChoosePromo.API.Dto
{
    public class PollConfigDataDto
    {
        public string background;
        public string triggerType;
        public string name;
    }
}
