/*
 * Lets the promo enumerator accept several promo icons. The first icon goes to the other
 * constructor as the single promo icon, and IsPromoIcon checks membership in the whole array.
 */
using System;
using ReelsEngine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Components.Promotions.LucyOnReels
{
    internal partial class LucyOnReelsPromotionIconEnumerator
    {
        private readonly int[] _promoIcons;

        /// <summary>
        /// A null or empty array passes -1 as the single icon. An empty array is still stored, so
        /// IsPromoIcon then matches nothing.
        /// </summary>
        public LucyOnReelsPromotionIconEnumerator(IIconEnumerator currentEnumerator, SlotStateProvider slotState,
            StartGameResponseEx startGameResponse, SlotParams slotParams, int[] promoIcons)
            : this(currentEnumerator, promoIcons != null && promoIcons.Length > 0 ? promoIcons[0] : -1, slotState, startGameResponse, slotParams)
        {
            _promoIcons = promoIcons;
        }

        private bool IsPromoIcon(int icon)
        {
            // With a null array, only the single icon from the other constructor is compared.
            return _promoIcons != null ? Array.IndexOf(_promoIcons, icon) >= 0 : icon == _promoIcon;
        }
    }
}
