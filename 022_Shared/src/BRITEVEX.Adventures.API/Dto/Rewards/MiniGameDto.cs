/*
 * Mini game description: a template id and a game type string.
 */
#pragma warning disable 1591
namespace BRITEVEX.Adventures.API.Dto.Rewards
{
    public class MiniGameDto
    {
        public int templateId;
        public string gameType;
    }
}

#pragma warning restore 1591
