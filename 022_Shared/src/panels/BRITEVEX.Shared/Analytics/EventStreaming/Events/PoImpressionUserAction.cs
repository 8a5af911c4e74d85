/*
 * Personal offer impression outcome events that pass "1" for completed or "0" for canceled to the
 * shared base, along with the offer and its crossout data.
 */
using BRITEVEX.Shared.API.Model.PersonalOffers;

namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class PoImpressionUserCompletedActionEvent : PoImpressionUserActionEvent
    {
        public PoImpressionUserCompletedActionEvent(UserOffer offer, CrossoutPo crossOut) : base("1", offer, crossOut)
        {
        }
    }

    public class PoImpressionUserCanceledActionEvent : PoImpressionUserActionEvent
    {
        public PoImpressionUserCanceledActionEvent(UserOffer offer, CrossoutPo crossOut)
            : base("0", offer, crossOut)
        {
        }
    }
}
