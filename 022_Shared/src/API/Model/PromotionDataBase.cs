/*
 * Abstract root for every promotion payload, with a static table that ties GamePromotion values to
 * the concrete data class holding their data.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Promotions.Model
{
    public abstract class PromotionDataBase
    {
        /// <summary>
        /// Two pairs of promotions share a class: both lotto premium ids map to
        /// LottoBonusPremiumData, and both mystery gift ids map to MysteryGiftMultiplier.
        /// Promotions left out of this table, such as Sale or TwoWhiteWedges, have no typed data
        /// class here. Look them up with TryGetValue, because the indexer throws
        /// KeyNotFoundException for a missing key.
        /// </summary>
        public static readonly Dictionary<GamePromotion, Type> PromotionsDataTypes = new Dictionary<GamePromotion, Type>
        {
            {GamePromotion.MultiplyXp,typeof(MultiplyXpData)},
            {GamePromotion.LevelBlast,typeof(LevelBlastData)},
            {GamePromotion.DoubleBoom,typeof(DoubleBoomData)},
            {GamePromotion.PiggyMoreCoins,typeof(PiggyMoreCoinsData)},
            {GamePromotion.DoubleWhiteWedges,typeof(WhiteWedgeBonanzaData)},
            {GamePromotion.BlackWedgeMultiplier,typeof(BlackWedgeMultiplierData)},
            {GamePromotion.TurboSpecialBonus,typeof(TurboSpecialBonusData)},
            {GamePromotion.LottoPremiumMultiplyAll,typeof(LottoBonusPremiumData)},
            {GamePromotion.LottoPremiumMultiplyPremium,typeof(LottoBonusPremiumData)},
            {GamePromotion.MysteryGiftInGameMultiplier,typeof(MysteryGiftMultiplier)},
            {GamePromotion.MysteryGiftWinMultiplier,typeof(MysteryGiftMultiplier)},
            {GamePromotion.DailySoreBonus,typeof(StoreBonusPromoData)},
            {GamePromotion.MultiplySpecialBonus,typeof(MultiplySpecialBonusData)},                             
            {GamePromotion.HeroWidget,typeof(HeroWidgetData)},
            {GamePromotion.GameMania, typeof(GameManiaPromotionData)},
            {GamePromotion.MegaBonusFriendsMultiplier, typeof(MegaBonusFriendsPromotionData)},
            {GamePromotion.ChooseYourPromoMgap, typeof(ChooseYourPromoMgap)},
            {GamePromotion.ChooseYourPromoPiggy, typeof(ChooseYourPromoPiggy)},
            {GamePromotion.PiggySlotoClubBonus, typeof(PiggySlotoClubBonusData)}
        };

        /// <summary>
        /// Being protected and parameterless, this constructor lets only subclasses create
        /// instances, and they keep parameterless construction.
        /// </summary>
        protected PromotionDataBase()
        {
        }
    }
}
