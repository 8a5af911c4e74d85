/*
 * A single download-status popup reused for five messages. Each As method posts an event that
 * switches the Content child to one of three layouts, fills the texts that layout shows and
 * returns the popup for chaining. The main button closes it with Unit.Nothing, a result that
 * carries no choice. The constructor wires the buttons found by InitializeComponents, so those
 * lookups must already have run.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Machines.Views
{
    [SceneResource("Popups/sceneItIsOnTheWay@.object", ScreenConstructor.Size480x320)]
    public class ItsOnTheWayPopup : Popup<Unit>
    {
        #region Children Properties

        protected SceneObject _content;
        protected Evtero.SceneV2.Widgets.Button _closeBtn;
        protected TextSceneObject _t0;
        protected TextSceneObject _infoText;
        protected MultilineTextSceneObject _multilineText;
        protected Evtero.SceneV2.Widgets.Button _mainBtn;
        protected SceneObject _infoIcon;
        protected TextSceneObject _btnName;

        #endregion

        public ItsOnTheWayPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);
            _mainBtn.Clicked += () => DoClose(Unit.Nothing);
        }

        #region As...Popup

        /// <summary>
        /// Only this method sets _infoText and _btnName; the other As methods leave whatever text
        /// those already hold.
        /// </summary>
        public ItsOnTheWayPopup AsItsOnTheWay(string gameName, float percentDownloaded)
        {
            Content_ShowOnTheWay();
            _multilineText.Text =
                string.Format(AppResources.Popups_line_Downloaded, gameName) + "\r\n" +
                AppResources.Popups_line_EnjoyYourOtherGames;
            _infoText.Text = string.Format(AppResources.Popups_line_PercentDownloaded, percentDownloaded);
            _btnName.Text = AppResources.Popups_btnName_Ok;
            return this;
        }

        /// <summary>
        /// Lines are joined with CRLF so the multiline text shows the game name on its own first
        /// line.
        /// </summary>
        public ItsOnTheWayPopup AsDownloadAvailable(string gameName)
        {
            Content_ShowDownloadAvailable();
            _multilineText.Text =
                gameName + "\r\n" +
                AppResources.Popups_line_WillStartDownloading + "\r\n" +
                AppResources.Popups_line_PlayOtherGames;
            return this;
        }

        /// <summary>
        /// Uses the download-required layout but also overwrites the _t0 title. The other methods
        /// that use this layout leave _t0 as it is, so a reused popup keeps this title.
        /// </summary>
        public ItsOnTheWayPopup AsUpdateAvailable(string gameName)
        {
            Content_ShowDownloadRequired();
            _t0.Text = AppResources.Popups_line_UpdateAvailable;
            _multilineText.Text =
                string.Format(AppResources.Popups_line_NewVersionAvailable, gameName) + "\r\n" +
                AppResources.Popups_line_DoYouWantDownload;
            return this;
        }

        /// <summary>
        /// Same text as AsDownloadAvailable, but in the download-required layout.
        /// </summary>
        public ItsOnTheWayPopup AsDownloadRequired(string gameName)
        {
            Content_ShowDownloadRequired();
            _multilineText.Text =
                gameName + "\r\n" +
                AppResources.Popups_line_WillStartDownloading + "\r\n" +
                AppResources.Popups_line_PlayOtherGames;
            return this;
        }

        /// <summary>
        /// size is treated as bytes and shown in megabytes: 5,242,880 / (1024 * 1024) gives 5. The
        /// float divisor keeps fractions, so 1,572,864 gives 1.5.
        /// </summary>
        public ItsOnTheWayPopup AsDownloadRequiredOn3G(string gameName, int size)
        {
            Content_ShowDownloadRequired();
            _multilineText.Text =
                gameName + "\r\n" +
                string.Format(AppResources.Popups_line_RequiresDownloading, size / (1024f * 1024f)) + "\r\n" +
                AppResources.Popups_line_RecommendedWiFi;
            return this;
        }
        #endregion

        public void Content_ShowDownloadRequired()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDownloadRequired"));

        }

        public void Content_ShowDownloadAvailable()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDownloadAvailable"));

        }

        public void Content_ShowOnTheWay()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowOnTheWay"));

        }
        /// <summary>
        /// CloseBtn is found under the root, BtnName under _mainBtn and the rest under _content, so
        /// _content and _mainBtn must be found before the lookups that depend on them.
        /// </summary>
        protected override void InitializeComponents()
        {
            _content = _sceneObject.FindById<SceneObject>("Content");
            _closeBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>("CloseBtn");
            _t0 = _content.FindById<TextSceneObject>("t0");
            _infoText = _content.FindById<TextSceneObject>("InfoText");
            _multilineText = _content.FindById<MultilineTextSceneObject>("multilineText");
            _mainBtn = _content.FindById<Evtero.SceneV2.Widgets.Button>("MainBtn");
            _infoIcon = _content.FindById<SceneObject>("InfoIcon");
            _btnName = _mainBtn.FindById<TextSceneObject>("BtnName");

            base.InitializeComponents();
        }
    }
}
