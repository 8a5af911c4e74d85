/*
 * Names groups of static wand assets. The caching service receives these strings as the tags to
 * cache when an event fires.
 */
namespace BRITEVEX.ShinyWand.Assets
{
    public class ShinyWandStaticAssetsTags
    {
        /// <summary>
        /// Tag for the whole asset set, as opposed to the per-popup tags below.
        /// </summary>
        public static string All = "shiny_wand_all";
        
        public static string WandReceivedPopup = "shiny_wand_received_popup";
        public static string WandCompensationPopup = "shiny_wand_compensation_popup";
        public static string WandApplyScreen = "shiny_wand_apply_screen";
        public static string ErrorPopup = "shiny_wand_error_popup";
        public static string WandExpirationPopup = "shiny_wand_expiration_popup";
        public static string ChooseForMePopup = "shiny_wand_choose_for_me_popup";
        public static string WandAlbumFinishedPopup = "shiny_wand_album_finished_popup";
        public static string Tutorial = "shiny_wand_tutorial";
    }
}
