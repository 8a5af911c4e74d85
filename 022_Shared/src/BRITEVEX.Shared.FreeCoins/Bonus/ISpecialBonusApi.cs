/*
 * Result of collecting a mega bonus, with the new balance, updated bonus state and respin flag.
 */
namespace BRITEVEX.Shared.API.Bonus
{
    using BRITEVEX.Shared.API.Infra;
    using BRITEVEX.Shared.API.Model;

    public class CollectMegaBonusResponse
    {
        public long bonusId;

        public double bonusValue;

        public string bonusType;

        public string bonusOperationStatus;

        public double balance;

        public MegaBonusInfo bonusInfo;

        public bool respinAvailable;

        public int goldenSpinFlow;
    }
}
