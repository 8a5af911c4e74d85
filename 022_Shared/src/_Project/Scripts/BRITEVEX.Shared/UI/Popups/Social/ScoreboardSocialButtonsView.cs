/*
 * Builds the scoreboard variant of the social connect popup from its own scene, with Facebook,
 * Mailru, Odnoklassniki and Vkontakte buttons. InitializeComponents resolves the container and
 * button nodes. The constructor then forwards each button's clicks to an event and shows or hides
 * each container from a dynamic-config feature flag. Unlike the gifts variant, it collects every
 * connectTxt node under the Facebook button, not just one, and declares no Apple sign-in event.
 */
using System.Collections.Generic;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Popups.Social.Contracts;
using BRITEVEX.Contracts.Segments;
using System;

namespace BRITEVEX.CommonViews.Popups.Social
{
  [SceneResource("SocialPopups/sceneSocialbtnScoreboard.object", ScreenConstructor.SharedCM, ContentSystem.Scenes.SceneVersion.v1)]
  public class ScoreboardSocialButtonsView : PopupV3<Evtero.Unit>, IConnectToFacebookAware, IConnectToLoginModeAware, IConnectToMailruAware, IConnectToOdnoklassnikiAware, IConnectToVkontakteAware
  {
    /// <summary>
    /// Per-network container nodes carrying the layout element; SetLayoutVisibility acts on these,
    /// not on the buttons.
    /// </summary>
    public BoundsLayoutElementNode _fbConnectBtn;
    public BoundsLayoutElementNode _mmConnectBtn;
    public BoundsLayoutElementNode _odConnectBtn;
    public BoundsLayoutElementNode _vkConnectBtn;
    public ButtonNode _btn_FB;
    public ButtonNode _btn_MM;
    public ButtonNode _btn_OD;
    public ButtonNode _btn_VK;
    /// <summary>
    /// Holds every node with the id connectTxt found under the Facebook button, so more than one
    /// label can be updated together.
    /// </summary>
    public IReadOnlyCollection<BitmapTextNode> _btn_FBconnectTxt;

    /// <summary>
    /// The empty default handlers let the click lambdas fire without a null check.
    /// </summary>
    public event Action ConnectToFacebook = delegate { };
    public event Action ConnectToMailru = delegate { };
    public event Action ConnectToOdnoklassniki = delegate { };
    public event Action ConnectToVkontakte = delegate { };

    /// <summary>
    /// Relies on InitializeComponents having filled the fields before this body runs, since it
    /// subscribes to the buttons and passes the containers to SetLayoutVisibility. All four clicks
    /// are wired even for networks whose flag is off; those containers are only deactivated and
    /// hidden.
    /// </summary>
    public ScoreboardSocialButtonsView(ContainerNode node, IHierarchicContentManager contentManager, BRITEVEX.Contracts.Segments.IFeaturesFromDynamicConfigProvider featureProvider)
        : base(node, contentManager)
    {
      _btn_FB.Clicked += () => ConnectToFacebook();
      _btn_MM.Clicked += () => ConnectToMailru();
      _btn_OD.Clicked += () => ConnectToOdnoklassniki();
      _btn_VK.Clicked += () => ConnectToVkontakte();

      SetLayoutVisibility(_fbConnectBtn, featureProvider.IsFeatureEnabled(FeaturesFromDynamicConfig.Facebook));
      SetLayoutVisibility(_mmConnectBtn, featureProvider.IsFeatureEnabled(FeaturesFromDynamicConfig.Mailru));
      SetLayoutVisibility(_odConnectBtn, featureProvider.IsFeatureEnabled(FeaturesFromDynamicConfig.Odnoklassniki));
      SetLayoutVisibility(_vkConnectBtn, featureProvider.IsFeatureEnabled(FeaturesFromDynamicConfig.Vkontakte));
    }

    /// <summary>
    /// Active and Visible take state, and Ignore takes its opposite. Passing true gives Active
    /// true, Visible true and Ignore false, so the container is shown and counted by the layout.
    /// </summary>
    private static void SetLayoutVisibility(BoundsLayoutElementNode node, bool state)
    {
      node.Active = state;

      node.Visible = state;

      node.LayoutElement.Ignore = !state;
    }

    /// <summary>
    /// Each Btn_ method posts one event name to its button's state machine; the name must match one
    /// defined in the scene for that button.
    /// </summary>
    public void Btn_FB_NoSoundHover()
    {
      _btn_FB.PostStateMachineEvent("noSoundHover");
    }

    public void Btn_FB_YesSoundHover()
    {
      _btn_FB.PostStateMachineEvent("yesSoundHover");
    }

    public void Btn_FB_Up()
    {
      _btn_FB.PostStateMachineEvent("up");
    }

    public void Btn_MM_NoSoundHover()
    {
      _btn_MM.PostStateMachineEvent("noSoundHover");
    }

    public void Btn_MM_YesSoundHover()
    {
      _btn_MM.PostStateMachineEvent("yesSoundHover");
    }

    public void Btn_MM_Up()
    {
      _btn_MM.PostStateMachineEvent("up");
    }

    public void Btn_OD_NoSoundHover()
    {
      _btn_OD.PostStateMachineEvent("noSoundHover");
    }

    public void Btn_OD_YesSoundHover()
    {
      _btn_OD.PostStateMachineEvent("yesSoundHover");
    }

    public void Btn_OD_Up()
    {
      _btn_OD.PostStateMachineEvent("up");
    }

    public void Btn_VK_NoSoundHover()
    {
      _btn_VK.PostStateMachineEvent("noSoundHover");
    }

    public void Btn_VK_YesSoundHover()
    {
      _btn_VK.PostStateMachineEvent("yesSoundHover");
    }

    public void Btn_VK_Up()
    {
      _btn_VK.PostStateMachineEvent("up");
    }

    /// <summary>
    /// The containers are resolved from the scene object first, because each button is searched for
    /// only inside its own container. FindAllById gathers all matching text nodes under the
    /// Facebook button. The base call runs after the fields are assigned.
    /// </summary>
    protected override void InitializeComponents()
    {
      _fbConnectBtn = _sceneObject.FindById<BoundsLayoutElementNode>("fbConnectBtn");
      _mmConnectBtn = _sceneObject.FindById<BoundsLayoutElementNode>("mmConnectBtn");
      _odConnectBtn = _sceneObject.FindById<BoundsLayoutElementNode>("odConnectBtn");
      _vkConnectBtn = _sceneObject.FindById<BoundsLayoutElementNode>("vkConnectBtn");
      _btn_FB = _fbConnectBtn.FindById<ButtonNode>("btn_FB");
      _btn_MM = _mmConnectBtn.FindById<ButtonNode>("btn_MM");
      _btn_OD = _odConnectBtn.FindById<ButtonNode>("btn_OD");
      _btn_VK = _vkConnectBtn.FindById<ButtonNode>("btn_VK");
      _btn_FBconnectTxt = _btn_FB.FindAllById<BitmapTextNode>("connectTxt");

      base.InitializeComponents();
    }
  }
}
