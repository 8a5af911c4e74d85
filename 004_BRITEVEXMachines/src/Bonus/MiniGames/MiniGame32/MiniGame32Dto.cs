/*
 * Declares the public data fields of this minigame on a data base class; the restore type derives
 * from it and adds nothing, so it carries exactly the same fields.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame32
{
    public class MiniGame32Dto : DtoBase
    {
        public bool IsBigWin;
        public bool IsFinished;
        public int CurrentRound;
        public int UserSelection;
        public int BonusFinishType;
        public int Multiplier;
        public string PlayerType;
        public int[] MultiplierIcons;
    }

    public class Restore32Dto : MiniGame32Dto
    {

    }

}
