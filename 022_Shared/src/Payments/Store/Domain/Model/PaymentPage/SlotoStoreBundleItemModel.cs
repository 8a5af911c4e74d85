/*
 * Wraps one SkuModel as an item of an option's bundle; the reference is set only by the
 * constructor.
 */
using BRITEVEX.SkuHandler.API.Model;

namespace BRITEVEX.SlotoStore.Core.Model.PaymentPage
{
    public class SlotoStoreBundleItemModel
    {
        public readonly SkuModel CurrentSkuState;

        public SlotoStoreBundleItemModel( SkuModel currentSkuState )
        {
            CurrentSkuState = currentSkuState;
        }
    }
}
