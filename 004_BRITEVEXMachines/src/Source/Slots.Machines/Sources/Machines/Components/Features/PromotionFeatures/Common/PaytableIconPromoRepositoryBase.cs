/*
 * Decides whether a promotion is on by looking up a named icon in the start-game paytable.
 * Subclasses supply the name and may override SetResponse to read per-spin data.
 */
using Evtero.Scene.V3;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Promotions.Common
{
    public class PaytableIconPromoRepositoryBase: IPromotionRepository
    {
        private readonly string _promotionIconName;
        public bool PromoEnabled { get; private set; }

        protected PaytableIconPromoRepositoryBase(string promotionIconName)
        {
            _promotionIconName = promotionIconName;
        }

        public void Initialize(StartGameResponseEx response)
        {
            // With no paytable, the flag keeps its previous value, which is false if nothing has
            // set it before.
            if (response.PayTable != null)
            {
                var promoIcon = response.PayTable.GetIconByName(_promotionIconName);
                PromoEnabled = promoIcon != null;
            }
        }

        public virtual void SetResponse(SpinResponseEx response) {}
    }
}
