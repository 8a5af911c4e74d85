/*
 * Shows a maintenance error popup whose title, body lines and button label are set by the caller
 * through chained With... methods, each of which returns the popup. InitializeComponents finds the
 * nodes by id. The constructor then passes the close button to the base class and gives its label
 * the shared OK text, which WithButtonText can replace.
 */
using Evtero.Content;
using Evtero.Ext;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Init;

namespace BRITEVEX.CommonViews.Popups
{
    [SceneResource("Popups/Maintenance/sceneErrorFeatureMaintenancePopup@.object")]
    public class ErrorFeatureMaintenancePopup : PopupV3<GenericPopupResult>
    {
        #region Constructor

        public ErrorFeatureMaintenancePopup(ContainerNode node, IHierarchicContentManager contentManager, ICommonTextResources textResources)
            : base(node, contentManager)
        {
            // _btnName is found inside _closeBtn, so the OK label and the close action belong to
            // the same control; _closeBtn must already be assigned when this body runs.
            HandleCloseButton(_closeBtn);

            _btnName.TextLineRenderer.Text = textResources.OkButtonTxt;
        }

        #endregion

        #region Public Methods

        public ErrorFeatureMaintenancePopup WithTitle(string title)
        {
            _titleTxt.TextLineRenderer.Text = title;
            return this;
        }

        /// <summary>
        /// Sets line two, then hands line one to the single-argument overload; that overload leaves
        /// line two with its scene text or any earlier value.
        /// </summary>
        public ErrorFeatureMaintenancePopup WithText(string line1, string line2)
        {
            _line2Txt.TextLineRenderer.Text = line2;
            return WithText(line1);
        }

        public ErrorFeatureMaintenancePopup WithText(string line1)
        {
            _line1Txt.TextLineRenderer.Text = line1;
            return this;
        }

        public ErrorFeatureMaintenancePopup WithButtonText(string text)
        {
            _btnName.TextLineRenderer.Text = text;
            return this;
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

        #endregion

        #region Overrides

        protected override void InitializeComponents()
        {
            // _btnName is searched for under _closeBtn, so _closeBtn must be resolved first;
            // base.InitializeComponents runs after all fields are set.
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _line3Txt = _sceneObject.FindById<BitmapTextNode>("Line3Txt");
            _line2Txt = _sceneObject.FindById<BitmapTextNode>("Line2Txt");
            _line1Txt = _sceneObject.FindById<BitmapTextNode>("Line1Txt");
            _titleTxt = _sceneObject.FindById<BitmapTextNode>("TitleTxt");
            _btnName = _closeBtn.FindById<BitmapTextNode>("BtnName");
            base.InitializeComponents();
        }

        #endregion

        #region Private Properties

        public ButtonNode _closeBtn;
        public BitmapTextNode _line3Txt;
        public BitmapTextNode _line2Txt;
        public BitmapTextNode _line1Txt;
        public BitmapTextNode _titleTxt;
        public BitmapTextNode _btnName;

        #endregion
    }
}
