/*
 * Immutable sharing payload whose game name, win amount and jackpot name are fixed by the
 * constructor. The event it reports is always Giftless, whatever those values are.
 */
using BRITEVEX.Shared.Gifts.Model.Sharings;

namespace BRITEVEX.Gifts.API.Sharing.Features
{
    public class MachineJackpotSharing : SharingBase
    {
        public MachineJackpotSharing(string gameName, double winAmount, string jackpotName)
        {
            GameName = gameName;
            WinAmount = winAmount;
            JackpotName = jackpotName;
        }

        public string GameName { get; private set; }

        public double WinAmount { get; private set; }

        public string JackpotName { get; private set; }

        public override SharingEvent Event
        {
            get { return SharingEvent.Giftless; }
        }
    }
}
