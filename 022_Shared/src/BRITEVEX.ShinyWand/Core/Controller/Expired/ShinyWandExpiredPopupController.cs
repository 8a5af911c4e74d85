/*
 * Runs the expired-wands popup through the shared wand popup base. The caller supplies the expired
 * model with WithData inside the runner's prepare action, and SetPopupData forwards it to the
 * presenter.
 */
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.View;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.ShinyWand.Api.Model;
using BRITEVEX.ShinyWand.Assets;
using BRITEVEX.ShinyWand.View;
using BRITEVEX.ShinyWand.View.Expired;

namespace BRITEVEX.ShinyWand.Controller.Expired
{
    public class ShinyWandExpiredPopupController : ShinyWandPopupControllerBase<
        ShinyWandExpiredPopupPresenter,
        View.Expired.ShinyWandExpiredPopup,
        View.Expired.IShinyWandExpiredPopup>
    {
        /// <summary>
        /// Stays Empty, and the presenter gets that Empty model, if WithData is never called.
        /// </summary>
        private ShinyWandExpiredModel _shinyExpiredModel = ShinyWandExpiredModel.Empty;

        public ShinyWandExpiredPopupController(IPresenterFactory presenterFactory,
            IRemoteAssetsHandler assetsHandler)
            : base(presenterFactory, assetsHandler)
        {
        }

        protected override string AssetsTag
        {
            // Tag for the assets loaded for this popup.
            get { return ShinyWandStaticAssetsTags.WandExpirationPopup; }
        }

        protected override IShowingBehavior<Evtero.Scene.V3.AbstractNode> ShowingBehaviour
        {
            // A new behavior with ShowingBehaviorOptions.None is built on every read.
            get { return new GenericShowingBehavior<Evtero.Scene.V3.AbstractNode> {Flags = ShowingBehaviorOptions.None}; }
        }

        public void WithData(ShinyWandExpiredModel model)
        {
            // Only stored here; it reaches the presenter when SetPopupData runs.
            _shinyExpiredModel = model;
        }

        protected override void SetPopupData()
        {
            Presenter.SetData(_shinyExpiredModel);
        }
    }
}
