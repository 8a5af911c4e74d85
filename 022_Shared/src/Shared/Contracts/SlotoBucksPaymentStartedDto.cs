/*
 * Data for a started SlotoBucks payment: payment type, product name and cost. Unlike the failed
 * and success variants, it carries no transaction id.
 */
using Evtero.Utils;
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Shared.Contracts
{
    public class SlotoBucksPaymentStartedDto : IFastSerializable
    {
        [Serialization("paymentType")]
        public string paymentType;

        [Serialization("mobileProductName")]
        public string mobileProductName;

        [Serialization("cost")]
        public double cost;

        /// <summary>
        /// Each call returns a new dictionary with three entries.
        /// </summary>
        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>
            {
                { "paymentType", paymentType },
                { "mobileProductName", mobileProductName },
                { "cost", cost }
            };
            return result;
        }
    }
}
