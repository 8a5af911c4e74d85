/*
 * Switches the card's built-in icon to match its first Main benefit. A map from SKU to view state
 * picks the icon family. For coins or gems, an array of package-size states then picks the size
 * variant by PackageSizeIndex. Both tables are built once in the constructor from view methods and
 * only read afterwards, and Reset puts the icon container back to its static state.
 */
using System;
using System.Collections.Generic;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.View;
using SYDENOR.Common.Model;
using BRITEVEX.Presenters.Presenter;

namespace PaymentPageTemplate.Presenter.CardPresenters
{
    public class PaymentPageTemplateCardMainIconPresenter : PresenterBase<IPaymentPageTemplateCardView>,
                                                              IPaymentPageTemplateCardPresenter
    {
        /// <summary>
        /// SKUs missing from this map leave the icon state unchanged.
        /// </summary>
        private readonly Dictionary<SkuId, Action> _mainIconStates;
        /// <summary>
        /// Ordered by package size, so index 0 is the smallest state; coins have 9 states and gems
        /// 6.
        /// </summary>
        private readonly Action[] _coinsPackageSizes;
        private readonly Action[] _gemsPackageSizes;

        public PaymentPageTemplateCardMainIconPresenter(PresenterParameters parameters) : base(parameters)
        {
            _mainIconStates = new Dictionary<SkuId, Action>
            {
                {SkuId.Coins, View.Icons_Coins},
                {SkuId.LevelBoom, View.Icons_LevelBoom},
                {SkuId.MegaBonanza, View.Icons_MegaBananza},
                {SkuId.StarDice, View.Icons_StarDice},
                {SkuId.Gems, View.Icons_Gems}
            };

            _coinsPackageSizes = new Action[]
            {
                View.CoinsContainer_Coins1,
                View.CoinsContainer_Coins2,
                View.CoinsContainer_Coins3,
                View.CoinsContainer_Coins4,
                View.CoinsContainer_Coins5,
                View.CoinsContainer_Coins6,
                View.CoinsContainer_Coins7,
                View.CoinsContainer_Coins8,
                View.CoinsContainer_Coins9
            };

            _gemsPackageSizes = new Action[]
            {
                View.GemsContainer_Gems1,
                View.GemsContainer_Gems2,
                View.GemsContainer_Gems3,
                View.GemsContainer_Gems4,
                View.GemsContainer_Gems5,
                View.GemsContainer_Gems6,
            };
        }

        public void Reset() { View.IconContainer_Static(); }

        public void SetData(PaymentPageTemplateCardModel card, bool needShowCouponAnimation,
                            IPaymentPageFaceliftActiveBoostersHolder activeBoostersHolder)
        {
            // Expects at least one Main benefit; only the first one picks the icon.
            var mainItemBenefitData = card.GetBenefitsByItemType(PaymentPageTemplateBenefitType.Main)[0];
            // The map first selects the icon family; the switch below then sets the size within
            // that family.
            if (_mainIconStates.ContainsKey(mainItemBenefitData.SkuId))
            {
                _mainIconStates[mainItemBenefitData.SkuId]();
            }

            switch (mainItemBenefitData.SkuId)
            {
                case SkuId.Coins:
                    SetCoinsIcon(mainItemBenefitData.GetBenefitData<PaymentPageTemplateBenefitDataAmountBase>(), _coinsPackageSizes);
                    break;

                case SkuId.Gems:
                    // Gems reuse the same helper with their own state array.
                    SetCoinsIcon(mainItemBenefitData.GetBenefitData<PaymentPageTemplateBenefitDataAmountBase>(), _gemsPackageSizes);
                    break;
            }
        }

        private void SetCoinsIcon(PaymentPageTemplateBenefitDataAmountBase coinsData, Action[] iconStates)
        {
            // Indexes past the end are clamped to the last state, e.g. gems PackageSizeIndex 8
            // gives min(8, 5) = 5, the Gems6 state.
            int index = Math.Min(coinsData.PackageSizeIndex, iconStates.Length-1);
            iconStates[index]();
        }
    }
}
