/*
 * Data shapes for bonus state and bonus values as the server sends them. MegaBonusInfo carries
 * counters, timers and flags. MegaBonusValuesResponse holds the multiplier, the friend and like
 * modifiers, and the segment maps keyed by string.
 */
namespace BRITEVEX.Shared.API.Bonus
{
    using System.Collections.Generic;

    public class MegaBonusInfo
    {
        public int specialBonusCounter;

        public int timeToNextBonus;

        public bool turboMode;

        public bool recentPayer;

        public int interval;

        public double likeBonusAmount;

        public bool bonusHistoryStoring;

        public bool kafkaBonusHistoryStoring;
    }

    public class MegaBonusValuesResponse
    {
        public double bonusMultiplier;

        public int friendsCount;

        public int friendsModifier;

        public int likesModifier;

        /// <summary>
        /// Both maps can be null if the server leaves them out, so check before reading.
        /// </summary>
        public Dictionary<string, double> segments;

        public Dictionary<string, bool> specialSegments;

        public double totalMaxMegaBonusValue;
    }
}
