using BRITEVEX.Shared.Gifts.Model.Sharings;

namespace BRITEVEX.Gifts.API.Sharing.Features
{
    /// <summary>
    /// A machine's jackpot win shared on the wall: the machine's name, the amount won and the jackpot's name
    /// (its template filled with the machine's id). It carries no gift.
    /// </summary>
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
