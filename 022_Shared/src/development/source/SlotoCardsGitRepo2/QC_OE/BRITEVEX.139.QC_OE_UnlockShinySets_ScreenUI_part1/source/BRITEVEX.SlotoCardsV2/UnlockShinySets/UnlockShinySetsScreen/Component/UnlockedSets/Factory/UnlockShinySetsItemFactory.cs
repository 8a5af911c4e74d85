/*
 * Builds one item view per unlocked set: it creates a web image node for the given scene with its
 * URL set to the set's image URL, then places that node inside a new item view.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Component.UnlockedSets.Factory
{
    using BRITEVEX.SlotoCardsV2.Common.Model.Config;
    using Evtero;
    using SYDENOR.Common.Network;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.UI.Controls.V3;
    using SYDENOR.Common.View;
    using View;

    internal class UnlockShinySetsItemFactory : IUnlockShinySetsItemFactory
    {
        private readonly IUIFactory _uiFactory;

        private readonly IWebImageLoader _webImageLoader;

        public UnlockShinySetsItemFactory(IUIFactory uiFactory, IWebImageLoader webImageLoader)
        {
            _uiFactory = uiFactory;
            _webImageLoader = webImageLoader;
        }

        public UnlockShinySetsItemView CreateItem(SetConfig unlockedSet, Game sceneGame)
        {
            // sceneGame is the popup's scene game, captured in
            // UnlockShinySetsUnlockedSets.AttachToView, so items should only be built after that
            // attach.
            var setIconNode = new WebImageNode(sceneGame, _webImageLoader, true) { Url = unlockedSet.ImageUrl};

            var itemView = _uiFactory.Create<UnlockShinySetsItemView, SceneResourceAttribute>(true, null);
            itemView.SetIconNode(setIconNode);

            return itemView;
        }
    }
}
