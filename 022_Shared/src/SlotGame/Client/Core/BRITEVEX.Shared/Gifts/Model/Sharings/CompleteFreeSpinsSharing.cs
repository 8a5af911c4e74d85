/*
 * Share payload for a finished free-spins round, carrying the win amount, the number of free
 * spins, the user name and the game name. All four are set once by the constructor and reported
 * under the CompleteFreeSpins sharing event.
 */
namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public class CompleteFreeSpinsSharing : SharingBase
    {
        public CompleteFreeSpinsSharing(double winAmount, int freeSpinsCount, string userName, string gameName)
        {
            WinAmount = winAmount;
            FreeSpinsCount = freeSpinsCount;
            UserName = userName;
            GameName = gameName;
        }

        public double WinAmount { get; private set; }

        public int FreeSpinsCount { get; private set; }

        public string UserName { get; private set; }

        public string GameName { get; private set; }

        public override SharingEvent Event
        {
            get { return SharingEvent.CompleteFreeSpins; }
        }
    }
}
