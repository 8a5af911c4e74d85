/*
 * Holds a skin id and a flag to suppress the popup; the constructor's silent argument sets
 * SuppressPopup and defaults to false.
 */
namespace BRITEVEX.EventBusExtensions.Params {
    public class OpenProgressMapParams {
        public readonly int SkinId;
        public readonly bool SuppressPopup;

        public OpenProgressMapParams(int skinId, bool silent = false) {
            SkinId = skinId;
            SuppressPopup = silent;
        }
    }
}
