using BonusGame.Api.Model.Dto;

namespace SM.BonusGame.Common
{
    // The coins a bonus game ended with (event "BonusGameFinishedWithPrize" on topic "SM.BonusGame").
    public class BonusGameWinDataDto
    {
        public BonusGameData BonusGameInfo;
        public double WinAmount;
    }
}
