/*
 * Extends selector data with the restored round type and per-step selections.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame275
{
    public class RestoreDto : HorseSelectorDto
    {
        public RoundType RoundType;
        public int[] UserSelections;
    }
}
