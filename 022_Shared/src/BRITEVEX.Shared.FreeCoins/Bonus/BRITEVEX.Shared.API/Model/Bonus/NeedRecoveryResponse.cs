/*
 * Server answer on whether a bonus needs recovering, with a typed view of its bonus kind.
 */
namespace BRITEVEX.Shared.API.Bonus
{
    public class NeedRecoveryResponse
    {
        public string bonusType;

        public bool needRecover;

        public BonusType BonusType
        {
            get
            {
                switch (bonusType)
                {
                    case "MEGA_BONUS":
                        return BonusType.MegaBonus;
                    case "GOLDEN_SPIN":
                        return BonusType.GoldenBonus;
                    case "RESPIN_MEGABONUS":
                        return BonusType.RespinMegaBonus;
                }

                // Any string not matched above, null included, falls back to MegaBonus. So
                // "mega_bonus" in the wrong case also maps to MegaBonus.
                return BonusType.MegaBonus;
            }
        }
    }
}
