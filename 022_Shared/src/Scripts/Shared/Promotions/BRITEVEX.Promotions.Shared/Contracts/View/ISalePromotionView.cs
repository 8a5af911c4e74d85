/*
 * View contract for sale buttons: bool setters for sale, special, drink, Mgap and new badge
 * states, two reset-to-default calls, and a completion event.
 */
using System;

namespace BRITEVEX.Promotions.Contracts.View
{
    public interface ISalePromotionView
    {
        event Action PersonalOfferCompleted;

        void ChangeSale(bool isSale);
        void ChangeSpecial(bool isSpecial);

        void SetDrinkOnUs(bool isDrinkOnUs);
        void SetMgap(bool isMgap);

        void SetNewBadge(bool isNewIndication);
        void SetSpecialBtnDefault();
        void SetSaleBtnDefault();
    }
}
