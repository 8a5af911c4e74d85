/*
 * Read-only Json.NET converter that turns one promotion JSON object into a PromotionInfo. It
 * copies the header fields by hand, then uses the id to pick a data class from
 * PromotionDataBase.PromotiosDataTypes for the nested "data" object. Writing is switched off, so
 * serialization falls back to the default behaviour.
 */
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRITEVEX.Shared.API.Model.Lobby.Promotions;

namespace BRITEVEX.Shared.API.Model.Lobby.Promotions.Converters
{
    public class PromotionInfoConverter : JsonConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject jo = JObject.Load(reader);
            PromotionInfo info = new PromotionInfo();
            info.source = jo;
            info.id = (GamePromotion)jo.Value<int>("id");
            info.type = jo.Value<string>("type");
            info.segment_id = jo.Value<int>("segment_id");
            info.active = jo.Value<bool>("active");
            info.due = jo.Value<long>("due");
            info.description = jo.Value<string>("description");

            Type dataType;
            // An id with no registered type leaves data null and keeps active as read. A
            // registered id with no data object is forced inactive.
            if (PromotionDataBase.PromotiosDataTypes.TryGetValue(info.id, out dataType))
            {
                // ToObject is called without the serializer argument, so the caller's settings are
                // not applied to data.
                info.data = (PromotionDataBase)jo.GetValue("data")?.ToObject(dataType);
                if (info.data == null)
                    info.active = false;
            }

            return info;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType.GetTypeInfo().IsSubclassOf(typeof(PromotionInfo));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override bool CanWrite
        {
            get { return false; }
        }
    }
}
