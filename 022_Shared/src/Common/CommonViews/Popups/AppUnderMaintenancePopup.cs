/*
 * Shows a maintenance notice in one of two setups, chosen by a chained builder call.
 * AsServerMaintenance replaces the body text, hides the close button and blocks the back button.
 * AsSelfUpdate replaces the title and the body and allows the back button.
 */
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Init;
using SM.Utils;
using ContainerNode = Evtero.Scene.V3.ContainerNode;

namespace BRITEVEX.CommonViews.Popups
{
    [SceneResource("Popups/Maintenance/sceneAppUnderMaintenancePopup@.object")]
    public class AppUnderMaintenancePopup : PopupV3<GenericPopupResult>
    {
        private readonly ICommonTextResources _textResources;

        public AppUnderMaintenancePopup(ContainerNode node,
            IHierarchicContentManager contentManager,
            ICommonTextResources textResources) : base(node, contentManager)
        {
            _textResources = textResources;
            HandleCloseButton(_closeBtn);
        }

        /// <summary>
        /// The title keeps the text the scene defines; only the first line changes.
        /// </summary>
        public AppUnderMaintenancePopup AsServerMaintenance()
        {
            _allowBackButton = false;
            _line1Txt.TextBlockRenderer.Text = _textResources.MakingGameBetter;
            _closeBtn.Hidden = true;
            return this;
        }

        public AppUnderMaintenancePopup AsSelfUpdate()
        {
            // The close button keeps the visibility the scene gives it, unlike in
            // AsServerMaintenance.
            _allowBackButton = true;
            _titleTxt.TextLineRenderer.Text = _textResources.UpdateInProgress;
            _line1Txt.TextBlockRenderer.Text = _textResources.DownloadingUpdate;
            return this;
        }

       
        /// <summary>
        /// Defaults to false, so if neither As method is called the back button is ignored.
        /// </summary>
        private bool _allowBackButton;

        protected override void OnBackButton()
        {
            if (_allowBackButton)
                base.OnBackButton();
        }

        public void CloseBtn_NoSoundHover()
        {
            _closeBtn.PostStateMachineEvent("noSoundHover");
        }

        public void CloseBtn_YesSoundHover()
        {
            _closeBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void CloseBtn_Up()
        {
            _closeBtn.PostStateMachineEvent("up");
        }

        public ButtonNode _closeBtn;
        public MultilineBitmapTextNode _line1Txt;
        public BitmapTextNode _titleTxt;

        protected override void InitializeComponents()
        {
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _line1Txt = _sceneObject.FindById<MultilineBitmapTextNode>("Line1Txt");
            _titleTxt = _sceneObject.FindById<BitmapTextNode>("TitleTxt");

            base.InitializeComponents();
        }
    }
}
