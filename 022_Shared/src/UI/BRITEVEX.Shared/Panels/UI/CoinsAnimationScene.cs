/*
 * Wraps a coin animation scene loaded from the named scene resources. It finds its root, render
 * target and text nodes by id once components are initialized, and it lets callers set the
 * displayed coin amount as comma-separated text.
 */
using SYDENOR.Common.UI;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.Panels.UI
{
    [SceneResource("Coins/sceneCoins@.object", ScreenConstructor.SharedCM, ContentSystem.Scenes.SceneVersion.V3)]
    [MultiSceneResource(ContentSystem.Scenes.SceneVersion.V3, "Coins/sceneCoins@.object", "Coins/sceneCoinsFtue@.object")]
    public class CoinsAnimationScene : UIControlV3, ICoinsAnimationScene
    {
        public ControlNode _coinsRoot;
        public RenderTargetNode _original;
        public BitmapTextNode _coinsTxt;

        public CoinsAnimationScene(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager) { }

        /// <summary>
        /// Uses _coinsTxt, so it must not be called before InitializeComponents has assigned the
        /// node.
        /// </summary>
        public void SetCoins(double coins)
        {
            _coinsTxt.TextLineRenderer.Text = coins.ToCommaSeparatedString();
        }

        protected override void InitializeComponents()
        {
            // Lookups are by id; "original" and "CoinsTxt" are searched under CoinsRoot, so that
            // node must exist first.
            _coinsRoot = _sceneObject.FindById<ControlNode>("CoinsRoot");
            _original = _coinsRoot.FindById<RenderTargetNode>("original");
            _coinsTxt = _coinsRoot.FindById<BitmapTextNode>("CoinsTxt");
            base.InitializeComponents();
        }
    }
}
