/*
 * Carries one server step for the game; WinPosition is -1 when the converters find no position.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame328
{
    using NewMinigameEngine.Core;

    public class BigCityDto : DtoBase
    {
        public int Picks;

        public int UserSelection;

        public int WinPosition;

        public int RoundIndex;

        public bool WinRound;

        public int[] Values;
    }
}
