/*
 * Holds a fixed snapshot of active promotions keyed by id and answers which of them are enabled.
 * Lookups combine presence in the snapshot with checks of each promotion's PromotionIndicators
 * through PromotionIndications. The dictionary is filled once in the constructor and never changed
 * afterwards. PromotionsUpdateService therefore builds a new repository on every refresh rather
 * than updating one.
 */
using BRITEVEX.Promotions.Model;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Promotions.Repository
{
    public class PromotionsRepository
    {
        private readonly Dictionary<GamePromotion, PromotionModel> _promotions;

        public PromotionsRepository(IReadOnlyCollection<PromotionModel> promotions)
        {
           // Inactive models are filtered out before indexing, so they never collide. ToDictionary
           // throws ArgumentException if two active models share an Id.
           _promotions = promotions.Where(p => p.IsActive).ToDictionary(kv => kv.Id, kv => kv);
        }

        public PromotionModel Get(GamePromotion promotion)
        {
            // The indexer throws KeyNotFoundException when the promotion is absent or was
            // inactive. IsEnabled and the GetFirst methods return false or null instead.
            return _promotions[promotion];
        }

        /// <summary>
        /// Walks the requested ids in argument order and returns the first one that is present and
        /// passes HasSupportedUiIndications. promo is reset to null after each miss, because
        /// TryGetValue may have filled it with a model that failed the indicator check. Without
        /// that reset, a failing last candidate would be returned. Example: for (A, B), where A is
        /// present but fails the check and B is absent, the result is null.
        /// </summary>
        public PromotionModel GetFirstEnabled(params GamePromotion[] requestedPromos)
        {
            PromotionModel promo = null;

            foreach (var requestedPromo in requestedPromos)
            {
                if (_promotions.TryGetValue(requestedPromo, out promo) &&
                    PromotionIndications.HasSupportedUiIndications(requestedPromo, promo.PromotionIndicators))
                {
                    break;
                }

                promo = null;
            }
            return promo;
        }
        
        /// <summary>
        /// Same walk as GetFirstEnabled, but the indicator check is HasSupportedLobbyUiIndications.
        /// </summary>
        public PromotionModel GetLobbyFirstEnabled(params GamePromotion[] requestedPromos)
        {
            PromotionModel promo = null;

            foreach (var requestedPromo in requestedPromos)
            {
                if (_promotions.TryGetValue(requestedPromo, out promo) &&
                    PromotionIndications.HasSupportedLobbyUiIndications(requestedPromo, promo.PromotionIndicators))
                {
                    break;
                }

                promo = null;
            }
            return promo;
        }
             

        /// <summary>
        /// Returns the first requested promotion present in the snapshot, in argument order, with
        /// no indicator check. Returns null when none is present or no ids are given. Select is
        /// lazy, so lookups stop at the first hit.
        /// </summary>
        public PromotionModel GetFirstEnabledIgnoringUiIndication(params GamePromotion[] requestedPromos)
        {
            return requestedPromos.Select(p => _promotions.TryGetValue(p, out var promo) ? promo : null).FirstOrDefault(p => p != null);
        }

        /// <summary>
        /// When ignoreUiIndication is true, presence alone decides. Otherwise the lobby variant of
        /// the indicator check applies, not the one GetFirstEnabled uses.
        /// </summary>
        public bool IsEnabled(GamePromotion promotion, bool ignoreUiIndication = false)
        {
            PromotionModel promo;
            return _promotions.TryGetValue(promotion, out promo) && (ignoreUiIndication || PromotionIndications.HasSupportedLobbyUiIndications(promotion, promo.PromotionIndicators));
        }

        /// <summary>
        /// Needs all three conditions: the promotion is present, its own PromotionIndicators
        /// contain the exact string, and the string is listed for it in
        /// SupportedPromotionIndicationsData. Example: LevelBlast carrying
        /// "level_up_shield_indicator" passes through its Other list.
        /// </summary>
        public bool IsEnabled(GamePromotion promotion, string promotionIndication)
        {
            PromotionModel promo;
            return _promotions.TryGetValue(promotion, out promo)
                   && promo.PromotionIndicators.Contains(promotionIndication)
                   && PromotionIndications.HasSupportedUiIndication(promotion, promotionIndication);
        }

        /// <summary>
        /// True as soon as one given indication passes the single-string overload. An empty array
        /// gives false.
        /// </summary>
        public bool IsEnabled(GamePromotion promotion, string[] promotionIndications)
        {
            foreach (var promotionIndication in promotionIndications)
            {
                if (IsEnabled(promotion, promotionIndication))
                    return true;
            }

            return false;
        }
    }
}
