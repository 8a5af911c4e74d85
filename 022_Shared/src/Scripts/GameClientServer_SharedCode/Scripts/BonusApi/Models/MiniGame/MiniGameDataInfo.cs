/*
 * Mini-game description: a numeric template id and a game type string.
 */
namespace BRITEVEX.Bonuses.API.Models.MiniGame
{
    public class MiniGameDataInfo
    {
        public int templateId;
        public string gameType;
    }
}
