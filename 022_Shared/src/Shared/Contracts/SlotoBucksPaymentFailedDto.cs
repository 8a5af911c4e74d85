/*
 * Data for a failed SlotoBucks payment (payment type, product name, transaction id, cost and
 * error), written as an event-data dictionary.
 */
using Evtero.Utils;
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Shared.Contracts
{
    public class SlotoBucksPaymentFailedDto : IFastSerializable
    {
        [Serialization("paymentType")]
        public string paymentType;

        [Serialization("mobileProductName")]
        public string mobileProductName;

        [Serialization("transactionId")]
        public string transactionId;

        [Serialization("cost")]
        public double cost;

        [Serialization("paymentError")]
        public string paymentError;

        /// <summary>
        /// Keys match the lower-camel Serialization names exactly. Null string fields are written
        /// as null values rather than left out.
        /// </summary>
        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>
            {
                { "paymentType", paymentType },
                { "mobileProductName", mobileProductName },
                { "transactionId", transactionId },
                { "cost", cost },
                { "paymentError", paymentError }
            };
            return result;
        }
    }
}
