using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Panels.Bonus.Coins
{
    // scene path chosen: no file of the sources gives it
    [SceneResource("Coins/sceneCoinsTrs@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    [MultiSceneResource(SceneVersion.V3, "Coins/sceneCoinsTrs@.object", "Coins/sceneCoinsTrsSlotoclub@.object")]
    public class CoinsAnimationTrsScene : UIControlV3
    {
        public ControlNode _coinsRoot;
        public BitmapTextNode _coinsTxt;
        public RenderTargetNode _original;

        /// <summary>
        /// The control is built from a root node and a content manager. Its child nodes are
        /// assigned later in InitializeComponents.
        /// </summary>
        public CoinsAnimationTrsScene(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager) { }

        /// <summary>
        /// Must run after InitializeComponents, because it writes through _coinsTxt without a null
        /// check.
        /// </summary>
        public void SetCoins(double coins)
        {
            _coinsTxt.TextLineRenderer.Text = coins.ToCommaSeparatedString();
        }

        protected override void InitializeComponents()
        {
            // The text and render-target nodes are searched only under CoinsRoot, so CoinsRoot is
            // looked up first.
            _coinsRoot = _sceneObject.FindById<ControlNode>("CoinsRoot");
            _coinsTxt = _coinsRoot.FindById<BitmapTextNode>("CoinsTxt");
            _original = _coinsRoot.FindById<RenderTargetNode>("original");
            // Fields are assigned before the base call so they are already set when base
            // initialization runs.
            base.InitializeComponents();
        }
    }
}
