/*
 * Extends the base DTO with previous icons, selection, previous and current round ids and a
 * restore flag; picks defaults to 1.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame34
{
    public class RestoreDto : CommonDto
    {
        public int[] PreviousIcons;
        public int PreviousSelection;
        public int PreviousRoundId;
        public int CurrentRoundId;
        public bool RestorePrevious;

        public RestoreDto(int counter, int totalWin, int picks = 1) : base(counter, totalWin, picks)
        {
        }
    }
}
