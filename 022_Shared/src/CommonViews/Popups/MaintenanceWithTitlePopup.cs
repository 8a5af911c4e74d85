/*
 * Shows a maintenance message with a title, body text and one labelled close button, whose label
 * defaults to the OK text from ICommonTextResources. The With setters return the popup itself for
 * chaining, and the Unit result carries no value.
 */
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Init;
using BRITEVEX.CommonViews.Tools;

namespace BRITEVEX.CommonViews.Popups
{
    [SceneResource("Popups/Maintenance/sceneTRSUnderMaintenancePopup@.object", ScreenConstructor.SharedCM)]
    public class MaintenanceWithTitlePopup : PopupV3<Unit>
    {
        #region Generated code block
        //--- Generated code block - don't place your code here
        public MultilineBitmapTextNode _line1Txt;
        public BitmapTextNode _titleTxt;
        public ButtonNode _closeBtn;
        public BitmapTextNode _btnName;

        /// <summary>
        /// The body reads _closeBtn and _btnName, so InitializeComponents must have bound them
        /// before it runs.
        /// </summary>
        public MaintenanceWithTitlePopup(ContainerNode node, IHierarchicContentManager contentManager, ICommonTextResources textResources) : base(node, contentManager)
        {
            HandleCloseButton(_closeBtn);
            _btnName.TextLineRenderer.Text = textResources.OkButtonTxt;
        }

        public MaintenanceWithTitlePopup WithText(string text)
        {
            _line1Txt.TextBlockRenderer.Text = text;
            return this;
        }

        public MaintenanceWithTitlePopup WithTitle(string title)
        {
            _titleTxt.TextLineRenderer.Text = title;
            return this;
        }

        public MaintenanceWithTitlePopup WithButton(string text)
        {
            // Overwrites the OK label set by the constructor; calling it is optional.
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

        protected override void InitializeComponents()
        {
            _line1Txt = _sceneObject.FindById<MultilineBitmapTextNode>("Line1Txt");
            _titleTxt = _sceneObject.FindById<BitmapTextNode>("TitleTxt");
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            // BtnName is looked up inside CloseBtn, so the close button itself carries the label
            // that the constructor and WithButton set.
            _btnName = _closeBtn.FindById<BitmapTextNode>("BtnName");
            base.InitializeComponents();
        }
        #endregion
    }
}
