/*
 * Login screen loaded from the social connect popup scene. It reuses the OneConnect-capable base
 * screen but calls WithoutOneConnect in its constructor, so that option is off from creation.
 */
using Evtero.Scene.V3;
using Evtero.Content;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Segments;

namespace BRITEVEX.Arena.Login.UI.V3
{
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
