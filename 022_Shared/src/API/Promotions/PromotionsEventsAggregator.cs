/*
 * The action field starts as a no-op, so invoking it needs no null check.
 */
using System;

namespace BRITEVEX.Promotions
{
    public class PromotionsEventsAggregator
    {
        public Action LottoPromoPopupHasBeenShown = () => { };
    }
}
