/*
 * The offer button's view contract: it raises clicks, takes an offer end time and a flag, and can
 * hide.
 */
using System;

namespace BRITEVEX.Shared.PersonalOffersCommon.View
{
	public interface IPersonalOfferButton
	{
		event Action BuyPersonalOfferClick;
        bool LuckySpinOffer { get; set; }
        void UpdatePersonalOfferState(DateTime dateTime);
        void HideButton();
    }
}
