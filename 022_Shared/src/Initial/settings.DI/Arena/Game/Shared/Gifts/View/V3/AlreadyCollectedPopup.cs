/*
 * Popup built from a shared V3 scene resource. It shows one text line and an OK label, and closes
 * through either a close button or an OK button. AsLottoPremiumBonus swaps the text line for a
 * lotto premium variant and returns the popup, so the call can be chained.
 */
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.TextResources;

namespace BRITEVEX.Shared.Gifts.View.V3
{
    [SceneResource("Popups/LobbyPopups/sceneAlreadyCollectedPopup@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class AlreadyCollectedPopup : PopupV3<Unit>
    {
        protected ButtonNode _okBtn;
        protected AbstractTextRendererNode _line1Txt;
        protected ButtonNode _closeBtn;
        protected AbstractTextRendererNode _btnName;

        public AlreadyCollectedPopup(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
            // These fields are assigned only in InitializeComponents, which therefore has to run
            // before this constructor body.
            HandleCloseButton(_closeBtn);
            // OK closes with Unit.Nothing as the result, while the close button uses the overload
            // that takes no result.
            HandleCloseButton(_okBtn, Unit.Nothing);
            _btnName.Text = AppResources.Popups_btnName_Ok;
        }

        public AlreadyCollectedPopup AsLottoPremiumBonus()
        {
            _line1Txt.Text = AppResources.Popups_sceneAlreadyCollected_LottoBonusPremium;
            return this;
        }

        protected override void InitializeComponents()
        {
            _okBtn = _sceneObject.FindById<ButtonNode>("OkBtn");
            _line1Txt = _sceneObject.FindById<AbstractTextRendererNode>("Line1Txt");
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            // BtnName is looked up under the OK button rather than the scene root, so the label
            // found is the one inside that button.
            _btnName = _okBtn.FindById<AbstractTextRendererNode>("BtnName");

            base.InitializeComponents();
        }
    }
}
