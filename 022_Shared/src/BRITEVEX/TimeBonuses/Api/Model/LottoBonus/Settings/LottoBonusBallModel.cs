namespace BRITEVEX.TimeBonuses.API.Model.LottoBonus.Settings
{
    // one ball of the lotto draw, also the server's ball ("ballId", "multiplier"; Newtonsoft matches names without
    // regard to case): the super ball's id is 111 (LottoBonusTimeBonusesApiAdapter)
    public class LottoBonusBallModel
    {
        public int BallId;
        public double Multiplier;
    }
}
