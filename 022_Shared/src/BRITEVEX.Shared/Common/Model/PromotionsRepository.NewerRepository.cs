/*
 * Bridges the legacy promotions repository to the newer promotions repository. It converts each
 * model through a JSON object and delegates every lookup to the newer side. A legacy instance
 * built from PromotionInfo values creates its newer counterpart lazily, on first use. An instance
 * built from a newer repository derives its legacy list from it and keeps the original. The
 * implicit conversion lets either be passed where the newer type is expected.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using BRITEVEX.Shared.API.Model.Lobby.Promotions;
using NewerGamePromotion = BRITEVEX.Promotions.Model.GamePromotion;
using NewerPromotionModel = BRITEVEX.Promotions.Model.PromotionModel;
using NewerPromotionsRepository = BRITEVEX.Promotions.Repository.PromotionsRepository;
using BRITEVEX.Promotions.Repository;

namespace BRITEVEX.Shared.Common.Model
{
    public partial class PromotionsRepository
    {
        private NewerPromotionsRepository _newer;

        /// <summary>
        /// Built from the current legacy values on first access and then cached. Changes to the
        /// legacy values after that are not reflected.
        /// </summary>
        private NewerPromotionsRepository Newer
        {
            get
            {
                if (_newer == null)
                {
                    _newer = new NewerPromotionsRepository(_promotions.Values.Select(ToPromotionModel).ToList());
                }

                return _newer;
            }
        }

        public PromotionsRepository(NewerPromotionsRepository newer)
            : this(FromNewer(newer))
        {
            // Keeps the given instance, so Newer never rebuilds from the derived legacy list.
            _newer = newer;
        }

        private static List<PromotionInfo> FromNewer(NewerPromotionsRepository newer)
        {
            // Takes, for each distinct enum value, the first enabled model regardless of UI
            // indication. Distinct keeps aliased enum names from adding the same promotion twice.
            // Promotions with no enabled model are dropped.
            return System.Enum.GetValues(typeof(NewerGamePromotion))
                .Cast<NewerGamePromotion>()
                .Distinct()
                .Select(p => newer.GetFirstEnabledIgnoringUiIndication(p))
                .Where(m => m != null)
                .Select(ToPromotionInfo)
                .ToList();
        }

        private static PromotionInfo ToPromotionInfo(NewerPromotionModel model)
        {
            // Legacy field names differ from the newer model: the expiration is written as "due"
            // here but read back from "due" into "expiry" in ToPromotionModel.
            var json = new JObject
            {
                ["id"] = (int) model.Id,
                ["type"] = model.Type,
                ["active"] = model.IsActive,
                ["due"] = model.Expiration,
                ["data"] = model.PromotionData != null ? JObject.FromObject(model.PromotionData) : new JObject()
            };

            return json.ToObject<PromotionInfo>();
        }

        public static implicit operator NewerPromotionsRepository(PromotionsRepository repository)
        {
            // A null legacy repository converts to null instead of throwing.
            return repository?.Newer;
        }

        public NewerPromotionModel Get(NewerGamePromotion promotion)
        {
            // Each lookup below delegates unchanged to the lazily built newer repository.
            return Newer.Get(promotion);
        }

        public NewerPromotionModel GetFirstEnabled(params NewerGamePromotion[] requestedPromos)
        {
            return Newer.GetFirstEnabled(requestedPromos);
        }

        public NewerPromotionModel GetLobbyFirstEnabled(params NewerGamePromotion[] requestedPromos)
        {
            return Newer.GetLobbyFirstEnabled(requestedPromos);
        }

        public NewerPromotionModel GetFirstEnabledIgnoringUiIndication(params NewerGamePromotion[] requestedPromos)
        {
            return Newer.GetFirstEnabledIgnoringUiIndication(requestedPromos);
        }

        public bool IsEnabled(NewerGamePromotion promotion, bool ignoreUiIndication = false)
        {
            return Newer.IsEnabled(promotion, ignoreUiIndication);
        }

        public bool IsEnabled(NewerGamePromotion promotion, string promotionIndication)
        {
            return Newer.IsEnabled(promotion, promotionIndication);
        }

        public bool IsEnabled(NewerGamePromotion promotion, params string[] promotionIndications)
        {
            return Newer.IsEnabled(promotion, promotionIndications);
        }

        public double GetSpecialBonusPromotionMultiplier()
        {
            return Newer.GetSpecialBonusPromotionMultiplier();
        }

        /// <summary>
        /// Maps a legacy PromotionInfo to a newer model by building JSON with id, type and expiry,
        /// then deserializing it.
        /// </summary>
        private static NewerPromotionModel ToPromotionModel(PromotionInfo info)
        {
            var json = new JObject
            {
                ["id"] = (int) info.id,
                ["type"] = info.type,
                ["expiry"] = info.due
            };

            // Prefers the raw "data" token from the original source JSON, so fields the legacy
            // data type does not model survive. Otherwise it serializes the typed data, or uses an
            // empty object when that is null.
            var data = info.source?.GetValue("data");
            if (data != null)
            {
                json["data"] = data;
            }
            else
            {
                json["data"] = info.data != null ? JObject.FromObject(info.data) : new JObject();
            }

            return json.ToObject<NewerPromotionModel>();
        }
    }
}
