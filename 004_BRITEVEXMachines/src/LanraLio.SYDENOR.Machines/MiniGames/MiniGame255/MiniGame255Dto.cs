/*
 * Holds the bonus round state that MiniGame255Converter fills from the server response.
 */
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Common.Popups;

namespace BRITEVEX.Machines.MiniGames.MiniGame255
{
    public class MiniGame255Dto : DtoBase
    {
        public Common.Popups.WinType WinType;
        public bool IsFinished;
        public int CurrentRound;
        public int UserSelection;
        public int BonusFinishType;

    }
}
