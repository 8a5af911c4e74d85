/*
 * Reads Pachinko benefit data by keeping the entire JSON object as rawData on a new
 * PaymentPageTemplateBenefitPachinkoDataDto, with no field mapping and no writing.
 */
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PaymentPageTemplate.Api.Response.SkuData;

namespace PaymentPageTemplate.Api.Response.Converter
{
    public class PaymentPageTemplateBenefitPachinkoDataDtoConverter : JsonConverter
    {
        #region JsonConverter
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Loading the JObject consumes the whole object from the reader, and no other field of
            // the DTO is set here.
            var benefit = new PaymentPageTemplateBenefitPachinkoDataDto
            {
                rawData = JObject.Load(reader)
            };

            return benefit;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType.GetTypeInfo().IsSubclassOf(typeof(PaymentPageTemplateBenefitPachinkoDataDto));
        }

        #endregion
    }
}
