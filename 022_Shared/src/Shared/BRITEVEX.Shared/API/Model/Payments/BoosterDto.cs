/*
 * Builds booster objects from BoosterInfo records. CreateInfo assembles a record, Create picks the
 * booster class from its skuId, and the two CreatePossible methods combine both with values from
 * an optional purchase option.
 */
using BRITEVEX.Shared.API.Model.Payments;
using BRITEVEX.Shared.Boosters.Models;

namespace BRITEVEX.Shared.Boosters
{
    public static class BoostersFactory
    {
        public static BoosterBase Create(BoosterInfo info)
        {
            // Only LevelBlast and WhiteWedgeBonanza are handled; any other skuId falls through to
            // the exception.
            switch (info.skuId)
            {
                case BoosterTypes.LevelBlast:
                    return new LevelBlastBooster(info);
                case BoosterTypes.WhiteWedgeBonanza:
                    return new BonanzaBooster(info);
            }

            throw new System.ArgumentOutOfRangeException("info");
        }

        public static BoosterInfo CreateInfo(BoosterTypes boosterType, double multiplier, int timeToFinish, int levelLastDigit)
        {
            // errorCode is set to 0, and the int timeToFinish widens to the long field.
            var boosterInfo = new BoosterInfo()
            {
                additionalData = new AdditionalData()
                {
                    multiplier = multiplier,
                    timeToFinish = timeToFinish,
                    levelLastDigit = levelLastDigit
                },
                errorCode = 0, 
                skuId = boosterType
            };

            return boosterInfo;
        }

        public static LevelBlastBooster CreatePossibleLevelBlast(Payments.Model.Option<Payments.Model.BoostersData> option)
        {
            // A null option falls back to BoosterBase.DefaultMultiplier and a last digit of 0; a
            // non-null option must carry skuData.data.
            var multiplier = option != null ? option.skuData.data.multiplier : BoosterBase.DefaultMultiplier;
            var lastDigit = option != null ? option.skuData.data.levelLastDigit : 0;
            var boosterInfo = CreateInfo(BoosterTypes.LevelBlast, multiplier, 0, lastDigit);
            // The cast holds because Create returns a LevelBlastBooster for LevelBlast.
            return (LevelBlastBooster)Create(boosterInfo);
        }

        public static BonanzaBooster CreatePossibleBonanza(Payments.Model.Option<Payments.Model.BoostersData> option)
        {
            var multiplier = option != null ? option.skuData.data.multiplier : BoosterBase.DefaultMultiplier;
            var boosterInfo = CreateInfo(BoosterTypes.WhiteWedgeBonanza, multiplier, 0, 0);
            return (BonanzaBooster)Create(boosterInfo);
        }
    }
}
