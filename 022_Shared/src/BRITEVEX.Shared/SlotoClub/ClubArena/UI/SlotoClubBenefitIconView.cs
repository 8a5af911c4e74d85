/*
 * Scroll-list item that shows one benefit. It loads two web images, a background and a logo, from
 * the model's URLs, shows a locked or unlocked state, and shows a formatted prize pool for
 * jackpots only. A click on the icon button reaches the model's OnClick only when a model is set
 * and unlocked, and Dispose removes that click handler.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI.ModelView.V3;
using BRITEVEX.Shared.SlotoClub.Model.Dto;

namespace BRITEVEX.Shared.SlotoClub.ClubArena.UI
{
    // scene path and node names chosen: no scene of the sources gives them
    [SceneResource("SlotoClub/Benefits/sceneSlotoClubBenefitIcon.object", ScreenConstructor.SharedCM, SceneVersion.Version3)]
    public class SlotoClubBenefitIconView : ScrollItemNode, IDataView<SlotoClubBenefitModel>
    {
        private readonly WebImageNode _logoBg;
        private readonly WebImageNode _logo;
        private SlotoClubBenefitModel _model;

        public ButtonNode _iconBtn;
        public ContainerNode _logoContainer;
        public ControlNode _lock;
        public BitmapTextNode _prizePoolTxt;

        public SlotoClubBenefitIconView(ContainerNode rootNode, IHierarchicContentManager contentManager, WebImageLoader webImageLoader)
            : base(rootNode, contentManager)
        {
            // Both image nodes are built here and added to LogoContainer, which
            // InitializeComponents must already have found. The background is added first.
            _logoBg = new WebImageNode(rootNode.Game, webImageLoader, true);
            _logo = new WebImageNode(rootNode.Game, webImageLoader, true);
            _logoContainer.AddChild(_logoBg);
            _logoContainer.AddChild(_logo);
            _iconBtn.Clicked += OnClicked;
        }

        public void SetData(SlotoClubBenefitModel model, int tag)
        {
            _model = model;
            _logoBg.Url = model.LogoUrlBg;
            _logo.Url = model.LogoUrl;
            _lock.PostStateMachineEvent(model.IsUnlock ? "unlocked" : "locked");
            // Visibility is set on every call, so a reused item that showed a jackpot hides the
            // text when it gets a model that is not a jackpot.
            _prizePoolTxt.Visible = model.IsJackpot;
            if (model.IsJackpot)
            {
                // "N0" gives group separators and no decimals, for example 1234567 becomes
                // 1,234,567 under an English culture.
                _prizePoolTxt.ChangeText(model.PrizePool.ToString("N0"));
            }
        }

        private void OnClicked()
        {
            // Ignores clicks that come before SetData and clicks on locked benefits.
            if (_model != null && _model.IsUnlock)
            {
                _model.OnClick();
            }
        }

        protected override void InitializeComponents()
        {
            _iconBtn = _sceneObject.FindById<ButtonNode>("IconBtn");
            _logoContainer = _iconBtn.FindById<ContainerNode>("LogoContainer");
            _lock = _sceneObject.FindById<ControlNode>("Lock");
            _prizePoolTxt = _sceneObject.FindById<BitmapTextNode>("PrizePoolTxt");
            base.InitializeComponents();
        }

        public override void Dispose()
        {
            _iconBtn.Clicked -= OnClicked;
            base.Dispose();
        }
    }
}
