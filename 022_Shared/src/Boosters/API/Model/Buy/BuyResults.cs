/*
 * Booster purchase results: each concrete class fixes its BoosterType and shares a duration and a
 * multiplier. The Level Boom result also carries a second multiplier and a level last digit.
 */
using BRITEVEX.Payments.API.Model.Result;

namespace BRITEVEX.Boosters.API.Model
{
    public abstract class BuyBoostersResultBase : BuyResultBase
    {
        public abstract BoosterType Type { get; }
        /// <summary>
        /// An int here, whereas the boosters keep TimeToFinish as a long.
        /// </summary>
        public int TimeToFinish;
        public double Multiplier;
    }

    public class BuyLevelBoomResult : BuyBoostersResultBase
    {
        public double SecondMultiplier;
        public int LevelLastDigit;

        public override BoosterType Type { get { return BoosterType.LevelBoom; } }
    }

    public class BuyMegaBonanzaResult : BuyBoostersResultBase
    {
        public override BoosterType Type { get { return BoosterType.MegaBonanza; } }
    }

    public class BuyStarDiceResult : BuyBoostersResultBase
    {
        public override BoosterType Type { get { return BoosterType.StarDice; } }
    }
}
