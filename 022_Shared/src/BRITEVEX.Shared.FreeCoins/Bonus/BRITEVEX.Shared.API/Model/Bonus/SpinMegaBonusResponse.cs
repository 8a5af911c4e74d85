/*
 * Result of a mega-bonus spin: amounts, wheel segments, ids and percentages.
 */
namespace BRITEVEX.Shared.API.Bonus
{
    public class SpinMegaBonusResponse
    {
        public double totalAmount;

        public double megaBonusAmount;

        public double likeBonusAmount;

        public double friendsBonusAmount;

        public BonusSegment[] bonusSegments;

        public int winId;

        public int friendsPercent;

        public int likePercent;

        public double bonusIfLiked;

        public long bonusId;

        /// <summary>
        /// Nullable, so it is null when the server sends no tier.
        /// </summary>
        public int? tierId;
    }
}
