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
