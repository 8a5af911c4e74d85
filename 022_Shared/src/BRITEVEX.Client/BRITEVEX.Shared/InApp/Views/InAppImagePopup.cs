/*
 * A popup built around a web-loaded background image with a close button, a timer ribbon and a
 * bottom description strip. SetData stores the message, gives the image stream to the background
 * and starts the optional auto-close timer. It returns a task that completes only after the
 * background raises LoadedAndReady. On success, the ribbon and strip are created through the UI
 * factory, added to the background, filled from the message and positioned. The background's
 * bounds then become the tap and image area. The popup closes through the close button, the
 * auto-close timer, or the base class's back-button, tap and timer-tick paths.
 */
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.InApp.API.Model;
using System.IO;
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.Shared.InApp.Views
{
    public class InAppImagePopup : InAppPopupBase
    {
        protected readonly BackGroundWebImageNode BackgroundImage;
        /// <summary>
        /// Completed once, at the end of OnBackgroundReady; a second SetResult on the same source
        /// would throw.
        /// </summary>
        private readonly TaskCompletionSource<bool> _tcs;
        private readonly IUIFactory _uiFactory;
        private GameTimer _autoCloseTimer;

        public InAppImagePopup(
            Game game,
            IUIFactory uiFactory,
            WebImageLoader webImageLoader,
            bool isCloseOnTap)
            : base(new ContainerNode(game), null, isCloseOnTap)
        {
            _tcs = new TaskCompletionSource<bool>();
            _uiFactory = uiFactory;
            BackgroundImage = new BackGroundWebImageNode(game, webImageLoader, false).WithCloseButton(_uiFactory);
            AddBackgroundImageEventListeners();
            _sceneObject?.AddChild(BackgroundImage);
        }

        public Task<bool> SetData(Stream stream, UserMessageModel message = null)
        {
            MessageInfo = message;
            // The returned task does not complete when this call returns, only after the
            // background reports its load result.
            BackgroundImage.Stream = stream;
            InitAutoClose();
            return _tcs.Task;
        }

        protected virtual void OnCloseButtonClick()
        {
            DoClose(InAppPopupResult.Close);
        }

        protected override void SetBottomDescriptionPosition()
        {
            // The ribbon and the strip are never both shown: with IsTimerEnabled2 the ribbon is
            // pinned at (-19, -19) and the strip is hidden. Otherwise the strip is centred along
            // the bottom edge, so a 600x400 background with 300x80 content puts it at (150, 320).
            if (MessageInfo.Data.IsTimerEnabled2)
            {
                BottomDescriptionControl.Visible = false;
                InAppTimerRibbon.TransformModel.Position = new Vector2D(-19, -19);
                return;
            }
            InAppTimerRibbon.Visible = false;
            BottomDescriptionControl.TransformModel.Position = new Vector2D(
                (BackgroundImage.BoundingRect.Width - BottomDescriptionControl.Content.BoundingRect.Width) / 2,
                BackgroundImage.BoundingRect.Height - BottomDescriptionControl.Content.BoundingRect.Height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveBackgroundImageEventListeners();
                // The timer exists only if InitAutoClose found a positive delay.
                if (_autoCloseTimer != null)
                {
                    _autoCloseTimer.Elapsed -= OnAutoClose;
                    _autoCloseTimer.Stop();
                }
            }
            base.Dispose(disposing);
        }

        private void AddBackgroundImageEventListeners()
        {
            BackgroundImage.CloseClick += OnCloseButtonClick;
            BackgroundImage.LoadedAndReady += OnBackgroundReady;
        }

        private void RemoveBackgroundImageEventListeners()
        {
            BackgroundImage.CloseClick -= OnCloseButtonClick;
            BackgroundImage.LoadedAndReady -= OnBackgroundReady;
        }

        protected virtual async Task CreateAndAddAdditionalItems()
        {
            // ConfigureAwait(true) resumes on the captured context, so scene nodes are changed
            // from the same context that started the work. The ribbon is added to the background
            // before the strip.
            var timerRibbon = await _uiFactory.CreateAndInitializeAsync<InAppTimerRibbonOfPopup>().ConfigureAwait(true);
            InAppTimerRibbon = timerRibbon;
            BackgroundImage.AddChild(InAppTimerRibbon);
            var bottomDescription = await _uiFactory.CreateAndInitializeAsync<InAppBottomDescriptionControl>().ConfigureAwait(true);
            BottomDescriptionControl = bottomDescription;
            BackgroundImage.AddChild(BottomDescriptionControl);
        }

        private async void OnBackgroundReady(bool success)
        {
            if (success)
            {
                // Both controls must exist before InitBottomDescriptionInternal, which fills them
                // from MessageInfo.
                await CreateAndAddAdditionalItems().ConfigureAwait(true);
                InitBottomDescriptionInternal();
                BackgroundImage.SetCloseButtonVisible(!IsWithoutCloseButton);
                InAppImageRect = BackgroundImage.BoundingRect;
                TouchableArea = BackgroundImage.BoundingRect;
            }
            // The result is set after all setup, so a caller awaiting true sees the popup fully
            // built; on false no extra items were added.
            _tcs.SetResult(success);
        }

        private void InitAutoClose()
        {
            // With 5000 ms, a one-shot timer driven by FramePulse closes the popup once after 5
            // seconds; with no message, or a value of 0 or less, no timer is made.
            if (MessageInfo != null && MessageInfo.AutoCloseTimeInMilliseconds > 0)
            {
                _autoCloseTimer = new GameTimer(
                    MessageInfo.AutoCloseTimeInMilliseconds, base.FramePulse, GameTimer.TimerMode.TimerOnce);
                _autoCloseTimer.Elapsed += OnAutoClose;
                _autoCloseTimer.Start();
            }
        }

        private void OnAutoClose()
        {
            DoClose(InAppPopupResult.Close);
        }
    }
}
