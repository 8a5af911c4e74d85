/*
 * Per-tier benefit with an active flag, a numeric realValue and a string value.
 */
namespace BRITEVEX.Trs.API.Model.Dto
{
    public class TierBenefit
    {
        public int benefitId;
        public int tierId;

        public bool active;

        public double realValue;
        public string value;
    }
}
