/*
 * Carries a jackpot win amount and a format template; SharingComponent fills the template's {0}
 * with the game id.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Share
{
    public class JackpotSharingDto : IShareDto
    {
        public readonly string JackpotTemplate;
        public readonly double WinAmount;

        public JackpotSharingDto(string jackpotTemplate, double winAmount)
        {
            JackpotTemplate = jackpotTemplate;
            WinAmount = winAmount;
        }
    }
}
