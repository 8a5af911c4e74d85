/*
 * Mutable pair of bonus game data and a win amount.
 */
using BonusGame.Api.Model.Dto;

namespace SM.BonusGame.Common
{
    public class BonusGameWinDataDto
    {
        public BonusGameData BonusGameInfo;
        public double WinAmount;
    }
}
