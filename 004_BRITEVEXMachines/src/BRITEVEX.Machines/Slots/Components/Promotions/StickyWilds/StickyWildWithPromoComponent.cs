namespace BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds
{
    /// <summary>
    /// Sticky wild component with control by PromoInfo
    /// </summary>
    public class StickyWildWithPromoComponent : StickyWildComponent
    {
        PromotionInfoComponent _promoInfo;

        public StickyWildWithPromoComponent(PromotionInfoComponent promoInfoComponent)
        {
            _promoInfo = promoInfoComponent;
        }

        protected override void OnStart()
        {
            if (_promoInfo.StickyWild.HasPromo())
            {
                base.OnStart();
            }
        }

        protected override void OnStop()
        {
            if (_promoInfo.StickyWild.HasPromo())
            {
                base.OnStop();
            }
        }
    }
}
