/*
 * Holds the data objects filled by the converters. LampsDto.Picks reads the chosen lamp's entry in
 * Icons, and RestoreDto works out the remaining picks from the index already reached.
 */
using NewMinigameEngine.Core;
using BRITEVEX.Shared.Utility;

namespace BRITEVEX.Machines.MiniGames.MiniGame30
{
    public class LampsDto : DtoBase
    {
        public int PickedLamp;

        public int Picks 
        {
            get { return Icons[PickedLamp]; }
        }
    }

    public class RestoreDto : LampsDto
    {
        public int SelectedIndex;

        public int PicksLeft 
        {
            // For example, Icons[PickedLamp] 5 and SelectedIndex 2 give 3 picks left; FirstPick
            // holds only when SelectedIndex is 0.
            get { return Picks - SelectedIndex; }
        }

        public bool FirstPick 
        {
            get { return PicksLeft == Picks; }
        }
    }

    public class GemDto : DtoBase
    {
        public bool Last;
    }
}
