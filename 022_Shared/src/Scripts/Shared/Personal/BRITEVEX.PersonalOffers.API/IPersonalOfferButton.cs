/*
 * View contract for an offer button: a click event, a timer display and hiding.
 */
using System;

namespace BRITEVEX.PersonalOffers.API
{
    public interface IPersonalOfferButton
    {
        event Action BuyPersonalOfferClick;

        void UpdateTimer(TimeSpan timeSpan);
        void Hide();
    }
}
