/*
 * Plain holder for a round's total win, big-win flag and finish flag.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame14NewEngine
{
    public class RoundTransferDto
    {
        public double totalWin;
        public bool isBigWin;
        public bool isFinished;
    }
}
