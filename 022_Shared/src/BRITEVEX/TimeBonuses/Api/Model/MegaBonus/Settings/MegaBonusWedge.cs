/*
 * Immutable settings for one wedge of a bonus wheel: an id, a color id and four numeric values,
 * all set once in the constructor.
 */
namespace BRITEVEX.TimeBonuses.API.Model.MegaBonus.Settings
{
    public class MegaBonusWedge
    {
        public readonly int Id;
        public readonly int ColorId;
        public readonly double Amount;
        public readonly double TrsAmount;
        public readonly double PersonalAmountMultiplier;
        public readonly double FriendsMultiplier;

        /// <summary>
        /// Copies the six arguments in field order into the readonly fields, with no checks or
        /// clamping.
        /// </summary>
        public MegaBonusWedge(int id, int colorId, double amount, double trsAmount, double personalAmountMultiplier, double friendsMultiplier)
        {
            Id = id;
            ColorId = colorId;
            Amount = amount;
            TrsAmount = trsAmount;
            PersonalAmountMultiplier = personalAmountMultiplier;
            FriendsMultiplier = friendsMultiplier;
        }
    }
}
