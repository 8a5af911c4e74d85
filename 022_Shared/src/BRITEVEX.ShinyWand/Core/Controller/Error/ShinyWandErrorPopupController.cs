/*
 * Shows the wand error popup through the simple popup base, which loads the assets under this
 * controller's tag, creates and shows the popup, and completes with its result.
 */
using SYDENOR.Common.View;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.ShinyWand.Assets;
using BRITEVEX.ShinyWand.View;

namespace BRITEVEX.ShinyWand.Controller.Error
{
    public class ShinyWandErrorPopupController : ShinyWandSimplePopupControllerBase<View.Error.ShinyWandErrorPopup>
    {
        public ShinyWandErrorPopupController(IUIFactory uiFactory, IRemoteAssetsHandler assetsHandler)
            : base(uiFactory, assetsHandler)
        {
        }

        protected override string AssetsTag
        {
            // A non-empty tag makes the base wait for these assets to load before it creates the
            // popup.
            get { return ShinyWandStaticAssetsTags.ErrorPopup; }
        }
    }
}
