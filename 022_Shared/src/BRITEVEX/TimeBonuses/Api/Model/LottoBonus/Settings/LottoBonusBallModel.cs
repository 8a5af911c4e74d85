/*
 * Mutable ball entry: an id paired with its multiplier.
 */
namespace BRITEVEX.TimeBonuses.API.Model.LottoBonus.Settings
{
    public class LottoBonusBallModel
    {
        public int BallId;
        public double Multiplier;
    }
}
