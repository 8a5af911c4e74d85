/*
 * Maps a game promotion to a numeric analytics code and a promotion name, returned as a (code,
 * name) tuple. TrackUi uses the numeric code as the promotion-dialog impression id.
 */
using System;
using BRITEVEX.Promotions.Model;

namespace BRITEVEX.Arena.Panels.Promotion
{
    public static class GamePromotionExtensions
    {
        public static Tuple<int, string> ToAnalitycs(this GamePromotion promoType)
        {
            // These defaults are returned for any promotion without a case below, such as None or
            // DoubleBoom: code 0 and an empty name.
            string promo = string.Empty;
            int type = 0; 
            switch (promoType)
            {
                case GamePromotion.MultiplyXp:
                    promo = "double_xp_sp";
                    // MultiplyXp also uses code 0, so by code alone it cannot be told apart from
                    // an unmapped promotion; only the name differs.
                    type = 0;
                    break;
                case GamePromotion.LevelBlast:
                    promo = "10_levelup_sp";
                    type = 9;
                    break;
                case GamePromotion.StatusBoost:
                    promo = "status_boost_sp";
                    type = 3;
                    break;
                case GamePromotion.DoubleTreasures:
                    promo = "double_trs_sp";
                    type = 2;
                    break;
                case GamePromotion.Tournamania:
                    promo = "tournamania_sp";
                    type = 10;
                    break;
                case GamePromotion.JumboGifts:
                    promo = "jumbo_gifts_sp";
                    type = 8;
                    break;
                case GamePromotion.JumboCoins:
                    promo = "jumbo_coins_sp";
                    type = 7;
                    break;
                case GamePromotion.JumboSpins:
                    promo = "jumbo_spins_sp";
                    type = 6;
                    break;
                case GamePromotion.TurboSpecialBonus:
                    promo = "turbo_special_bonus_sp";
                    type = 4;
                    break;
                case GamePromotion.CollectAll:
                    promo = "collect_all";
                    type = 11;
                    break;
                case GamePromotion.MysteryGift:
                // Both mystery-gift promotions share one code and one name.
                case GamePromotion.MysteryGiftTrigger:
                    promo = "mystery_gift";
                    type = 19;
                    break;
                case GamePromotion.PiggyMoreCoins:
                    promo = "piggy_more_coins";
                    type = 23;
                    break;
                case GamePromotion.SpecialPromotionNoFreeSpins_Fixed:
                    promo = "two_white_wedges_sp";
                    type = 135;
                    break;
            }
            return Tuple.Create(type, promo);
        }
    }
}
