using Evtero.Scene.V3;
using Evtero.Content;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Segments;

namespace BRITEVEX.Arena.Login.UI.V3
{
    /// <summary>
    /// The login screen of the node generation when OneConnect is off (LegacyLoginController's LoginScreen, beside the
    /// older scene-object one): the OneConnect screen's scene with its Facebook (and Apple) and later buttons, without
    /// the OneConnect button, as LoginScreenWithOneConnect shows itself when the feature is off.
    /// </summary>
    [SceneResource("LoginScreen/OneConnect/sceneConnectSocialPopup@.object")]
    public class LoginScreen : LoginScreenWithOneConnect
    {
        public LoginScreen(ContainerNode rootNode, IHierarchicContentManager contentManager,
            UIFactory uiFactory, IFeaturesFromDynamicConfigProvider featuresFromDynamicConfigProvider)
            : base(rootNode, contentManager, uiFactory, featuresFromDynamicConfigProvider)
        {
            WithoutOneConnect();
        }
    }
}
