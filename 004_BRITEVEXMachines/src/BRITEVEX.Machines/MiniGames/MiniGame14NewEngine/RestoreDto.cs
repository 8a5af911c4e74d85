/*
 * MiniGame14Dto plus the round to resume at, filled by RestoreConverter.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame14NewEngine
{
    public class RestoreDto : MiniGame14Dto
    {
        public int currentRound;
    }
}
