/*
 * Gives the promo popup components one shared logger and a single warning for a missing promo
 * scene, with a note appended that the default popup will be created.
 */
using ContentSystem;
using SYDENOR.Common.Logging;
using XLog;

namespace BRITEVEX.Machines.Slots.Components.Promotions.StickyScatter
{
    public static class PromoPopupUtils
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PromoPopupComponent");

        public static void LogPromoPopupResourcesMissing(ContentException ex)
        {
            Log.Warn(LogCategory.Machine | LogCategory.Resources, ex.Message + " - Default popup will be created.");
        }
    }
}
