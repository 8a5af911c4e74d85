/*
 * Pairs the data of one promo code with its state string.
 */
using System;

namespace BRITEVEX.PromoCodes.API.Dto
{
    public class PromoCodeItem
    {
        public PromoCodeData promocode;
        public String state;
    }
}
