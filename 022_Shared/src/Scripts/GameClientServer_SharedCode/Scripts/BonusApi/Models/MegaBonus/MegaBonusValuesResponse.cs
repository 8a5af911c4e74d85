/*
 * Mega bonus settings values; FakeBonusSettingsApi fills only multipliers and superBallIndex and
 * leaves the others at their defaults.
 */
using System.Collections.Generic;

namespace BRITEVEX.Bonuses.API.Models.MegaBonus
{
    public class MegaBonusValuesResponse
    {
        public double bonusMultiplier;
        public int friendsModifier;
        public int trsModifier;
        public Dictionary<string, double> segments;
        public double totalMaxMegaBonusValue;

        public List<double> multipliers;
        public int superBallIndex;
    }
}
