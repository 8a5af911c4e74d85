/*
 * Payment page outcome that classifies its buy result by runtime type and round-trips only those
 * classification flags through a string-keyed dictionary.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Payments.API.Model.Result
{
    public class PaymentPageResult : IFastSerializable, IFastDeserializable
    {
        public bool IsHandled;
        public bool IsCoinsResult;
        public bool IsGemsResult;

        public bool IsBoosterResult;
        public int BoosterType;

        public BuyResultBase BuyResult;

        public PaymentPageResult()
        {
        }

        /// <summary>
        /// Flags come from the runtime type: BuyCoinsResult, BuySecondCurrencyResult or a boosters
        /// result, and BoosterType is set only for boosters, otherwise staying 0. A null buyResult
        /// leaves all three flags false.
        /// </summary>
        public PaymentPageResult(BuyResultBase buyResult, bool isHandled)
        {
            BuyResult = buyResult;
            IsHandled = isHandled;
            IsCoinsResult = buyResult is BuyCoinsResult;
            IsGemsResult = buyResult is BuySecondCurrencyResult;
            var boosters = buyResult as BRITEVEX.Boosters.API.Model.BuyBoostersResultBase;
            IsBoosterResult = boosters != null;
            if (boosters != null)
                BoosterType = (int) boosters.Type;
        }

        /// <summary>
        /// BuyResult itself is not written, so a deserialized instance has the flags but a null
        /// BuyResult.
        /// </summary>
        public IDictionary<string, object> Serialize()
        {
            return new Dictionary<string, object>
            {
                {"IsHandled", IsHandled},
                {"IsCoinsResult", IsCoinsResult},
                {"IsGemsResult", IsGemsResult},
                {"IsBoosterResult", IsBoosterResult},
                {"BoosterType", BoosterType},
            };
        }

        /// <summary>
        /// Expects all five keys with exactly these boxed types: a missing key throws, and a value
        /// boxed as another type, such as a long for BoosterType, fails the unboxing cast.
        /// </summary>
        public void Deserialize(IDictionary<string, object> data)
        {
            IsHandled = (bool) data["IsHandled"];
            IsCoinsResult = (bool) data["IsCoinsResult"];
            IsGemsResult = (bool) data["IsGemsResult"];
            IsBoosterResult = (bool) data["IsBoosterResult"];
            BoosterType = (int) data["BoosterType"];
        }
    }
}
