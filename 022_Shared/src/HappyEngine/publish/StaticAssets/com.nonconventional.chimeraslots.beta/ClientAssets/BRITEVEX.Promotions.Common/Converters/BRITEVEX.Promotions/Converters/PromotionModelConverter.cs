/*
 * Reads one promotion JSON object into a PromotionModel. Id, type and expiry come from the top
 * level, while the typed payload and the indicator list come from its data object. Writing is not
 * supported.
 */
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SYDENOR.Common.Network;
using BRITEVEX.Promotions.Model;
using XLog;

namespace BRITEVEX.Promotions.Converters
{
    public class PromotionModelConverter : JsonConverter
    {
        private static readonly XLog.Logger Log = LogManager.Default.GetLogger(nameof(PromotionModelConverter));

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jObject = JObject.Load(reader);

            var model = new PromotionModel
            {
                Id = (GamePromotion) jObject.Value<int>("id"),
                Type = jObject.Value<string>("type"),
                Expiration = jObject.Value<long>("expiry")
            };

            var dataToken = jObject.GetValue("data");
            // Only ids registered in PromotionsDataTypes get a typed payload, and IsActive is true
            // only when that payload deserializes to non-null; for other ids both keep their
            // defaults.
            if (PromotionDataBase.PromotionsDataTypes.TryGetValue(model.Id, out var dataType))
            {
                model.PromotionData = (PromotionDataBase) dataToken?.ToObject(dataType);
                model.IsActive = model.PromotionData != null;
            }

            string promotionIndicators = string.Empty;
            if (dataToken != null && dataToken.HasValues)
            {
                var promotionIndicatorsToken = dataToken.SelectToken("promotionIndicators");
                if (!promotionIndicatorsToken.IsJTokenNullOrEmpty())
                {
                    promotionIndicators = (string) promotionIndicatorsToken.ToObject(typeof(string));
                }
                else
                {
                    Log.Info("No promotionIndicators in response for promo type:" + model.Type);
                }
            }

            // Lowercased and split on commas, so "Lobby,Slots" gives lobby and slots, while a
            // missing value gives a single empty string.
            model.PromotionIndicators = promotionIndicators.ToLowerInvariant().Split(',');

            return model;
        }

        public override bool CanConvert(Type objectType)
        {
            // True only for types derived from PromotionModel, not for PromotionModel itself.
            return objectType.GetTypeInfo().IsSubclassOf(typeof(PromotionModel));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// False, so Json.NET does not call WriteJson, which throws.
        /// </summary>
        public override bool CanWrite => false;
    }
}
