using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Panels.Bonus.Coins
{
    // The V3 generation of the TRS coins scene (the coins flying from the arena into the facelift bottom panel), one
    // scene per BonusCoinsAnimationType as FaceliftCoinsAnimationProvider picks it; its nodes are those of the older
    // BRITEVEX.Arena.Panels.UI.CoinsAnimationTrsScene (CoinsRoot, CoinsTxt, original). It stands in the providers'
    // namespace so that the older scene, which the older bonus controller builds, keeps its name. The SlotoClub scene's
    // path follows the facelift bottom coins scenes' naming (our reading: no file of the first commit names it).
    [SceneResource("Coins/sceneCoinsTrs@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    [MultiSceneResource(SceneVersion.V3, "Coins/sceneCoinsTrs@.object", "Coins/sceneCoinsTrsSlotoclub@.object")]
    public class CoinsAnimationTrsScene : UIControlV3
    {
        public ControlNode _coinsRoot;
        public BitmapTextNode _coinsTxt;
        public RenderTargetNode _original;

        public CoinsAnimationTrsScene(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager) { }

        public void SetCoins(double coins)
        {
            _coinsTxt.TextLineRenderer.Text = coins.ToCommaSeparatedString();
        }

        protected override void InitializeComponents()
        {
            _coinsRoot = _sceneObject.FindById<ControlNode>("CoinsRoot");
            _coinsTxt = _coinsRoot.FindById<BitmapTextNode>("CoinsTxt");
            _original = _coinsRoot.FindById<RenderTargetNode>("original");
            base.InitializeComponents();
        }
    }
}
