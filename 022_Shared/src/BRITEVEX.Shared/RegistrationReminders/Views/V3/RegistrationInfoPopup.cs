/*
 * Abstract base for the registration-info popups. It wires the close button through
 * HandleCloseButton, makes the other two buttons close with OpenDetails or Connect, and removes
 * those handlers through an owned disposable. Subclasses pick the title the title container shows
 * by posting ShowTitle1 or ShowTitle2.
 */
using System;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.TextResources;

namespace BRITEVEX.Shared.RegistrationReminders.Views.V3
{
    public abstract class RegistrationInfoPopup : PopupV3<RegistrationInfoPopupResult>
    {
        protected ControlNode _titleContainer;
        protected ButtonNode _whyConnectBtn;
        protected ButtonNode _connectBtn;
        protected ButtonNode _closeBtn;
        protected TextBlockRendererNode _title1Txt;

        protected RegistrationInfoPopup(ContainerNode rootNode, IHierarchicContentManager contentManager, UIFactory uiFactory)
            : base(rootNode, contentManager)
        {
            // The button fields are read here, so InitializeComponents, the only place that
            // assigns them, must have run before this body; otherwise these calls meet null.
            HandleCloseButton(_closeBtn);

            // The handlers are kept in locals so the exact same delegate instances can be removed
            // in the cleanup below.
            Action onWhyConnectClicked = () => DoClose(RegistrationInfoPopupResult.OpenDetails);
            Action onConnectClicked = () => DoClose(RegistrationInfoPopupResult.Connect);
            _whyConnectBtn.Clicked += onWhyConnectClicked;
            _connectBtn.Clicked += onConnectClicked;
            AddOwnership(new DisposableSource(() =>
            {
                _whyConnectBtn.Clicked -= onWhyConnectClicked;
                _connectBtn.Clicked -= onConnectClicked;
            }));
        }

        protected string Title1TxtRegistrationInfoForAskSlotoCardText => AppResources.RegistrationInfoForAskSlotoCard;

        protected string Title1TxtShareAndCollectCoinsEveryDayText => AppResources.ShareAndCollectCoinsEveryDay;

        protected string Title1TxtBragAboutYourWinText => AppResources.BragAboutYourWin;

        public void TitleContainer_ShowTitle1()
        {
            _titleContainer.PostStateMachineEvent("ShowTitle1");
        }

        public void TitleContainer_ShowTitle2()
        {
            _titleContainer.PostStateMachineEvent("ShowTitle2");
        }

        protected override void InitializeComponents()
        {
            _titleContainer = _sceneObject.FindById<ControlNode>("TitleContainer");
            _whyConnectBtn = _sceneObject.FindById<ButtonNode>("WhyConnectBtn");
            _connectBtn = _sceneObject.FindById<ButtonNode>("ConnectBtn");
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            // Title1Txt is searched under the title container, so the container has to be found
            // first.
            _title1Txt = _titleContainer.FindById<TextBlockRendererNode>("Title1Txt");

            base.InitializeComponents();
        }
    }
}
