/*
 * One reward as received: a type string and its info.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class AceRewardDto
    {
        public string type;
        public AceRewardInfoDto info;
    }
}
