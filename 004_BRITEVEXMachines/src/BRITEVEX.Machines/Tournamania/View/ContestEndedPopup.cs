/*
 * Shows the end-of-contest popup from its scene resource and reports how it was dismissed as a
 * ContestEndedPopupResult: GoToHistory from the history button, Close from the keep-playing
 * button. InitializeComponents looks up the child scene objects by id. The constructor then labels
 * the two buttons from app resources and wires their clicks. WithData fills the first text line
 * with the contest name. The intro child is driven by posting "show" or "hide" events to its state
 * machine.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Tournamania;

namespace BRITEVEX.Machines.Tournamania.View
{
    [SceneResource("IngameTournamania/sceneEndOfContestPopup@.object")]
    public class ContestEndedPopup : Popup<ContestEndedPopup.ContestEndedPopupResult>
    {
        private readonly TournamaniaPopupBehavior _popupBehavior;
        public enum ContestEndedPopupResult
        {
            Close,
            GoToHistory
        }

        protected Button _keepPlayingBtn;

        protected Button _historyBtn;

        protected SceneObject _intro;

        protected TextSceneObject _line1Txt;

        protected TextSceneObject _line2Txt;

        protected TextSceneObject _line3Txt;

        protected Button _closeBtn;

        protected TextSceneObject _introTxt;

        protected TextSceneObject _keepPlayingBtnBtnName;

        protected TextSceneObject _historyBtnBtnName;

        /// <summary>
        /// The body uses the close button, both buttons and their labels right after the base
        /// constructor returns, so those fields must already be resolved from the scene by then.
        /// </summary>
        public ContestEndedPopup(SceneObject rootSceneObject, TournamaniaPopupBehavior popupBehavior)
            :base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);
            _popupBehavior = popupBehavior;
            // Intro_Show is handed to the popup behavior as a callback rather than called here, so
            // that behavior decides when the intro is shown.
            _popupBehavior.DisplayIosCaution(Intro_Show);

            _historyBtnBtnName.Text = AppResources.Popups_btnName_History;
            _keepPlayingBtnBtnName.Text = AppResources.Popups_btnName_KeepPlaying;

            _historyBtn.Clicked += () => DoClose(ContestEndedPopupResult.GoToHistory);
            _keepPlayingBtn.Clicked += () => DoClose(ContestEndedPopupResult.Close);

        }

        /// <summary>
        /// Returns the same instance so the call can be chained after construction. The contest
        /// name is substituted into the resource format string for the first line only.
        /// </summary>
        public ContestEndedPopup WithData(string contestName)
        {
            _line1Txt.Text = string.Format(AppResources.Popups_line_ContestHasEnded, contestName);
            return this;
        }

        public void Intro_Hide()
        {
            _intro.StateMachine.PostEvent(new ParamEvent<FastString>("hide"));
        }

        public void Intro_Show()
        {
            _intro.StateMachine.PostEvent(new ParamEvent<FastString>("show"));
        }

        /// <summary>
        /// _intro and both buttons must be found before the labels nested inside them, because
        /// those lookups search under the parent object rather than the popup root.
        /// base.InitializeComponents runs only after every lookup.
        /// </summary>
        protected override void InitializeComponents()
        {
            _keepPlayingBtn = _sceneObject.FindById<Button>(FastString.Make("KeepPlayingBtn"));
            _historyBtn = _sceneObject.FindById<Button>(FastString.Make("HistoryBtn"));
            _intro = _sceneObject.FindById<SceneObject>(FastString.Make("intro"));
            _line1Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
            _line2Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
            _line3Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line3Txt"));
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            _introTxt = _intro.FindById<TextSceneObject>(FastString.Make("IntroTxt"));
            _keepPlayingBtnBtnName = _keepPlayingBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _historyBtnBtnName = _historyBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            base.InitializeComponents();
        }
    }
}
