/*
 * Returns the bonus type prefix for a game: "SlotoQuest" for adventure rooms, otherwise
 * "SlotoClub" for club games, and otherwise an empty string. The adventure room check wins when
 * both flags are set.
 */
using BRITEVEX.Games.API.Extensions;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Machines.Slots.Components.BonusGame.Utils
{
    public static class BonusGameSlotUtil
    {
        public static string GetPrefix(GameModel gameModel)
        {
            string prefix = string.Empty;
            if (gameModel.IsAdventureRoom)
            {
                prefix = "SlotoQuest";
            }
            else if (gameModel.IsSlotoClub)
            {
                prefix = "SlotoClub";
            }

            return prefix;
        }
    }
}
