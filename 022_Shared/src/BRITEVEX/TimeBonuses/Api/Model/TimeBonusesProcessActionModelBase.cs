/*
 * Immutable base for the results of time bonus actions, holding the bonus id; its Empty has an
 * empty id.
 */
namespace BRITEVEX.TimeBonuses.API.Model
{
    public class TimeBonusesProcessActionModelBase
    {
        public readonly string BonusId;

        public TimeBonusesProcessActionModelBase(string bonusId)
        {
            BonusId = bonusId;
        }

        public static readonly TimeBonusesProcessActionModelBase Empty = new TimeBonusesProcessActionModelBase(string.Empty);
    }
}
