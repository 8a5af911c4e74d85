/*
 * Shows the bonus-restore popup over the game and turns the way it closed into a
 * BonusRestorePopupResult. Show creates the popup through the factory, fills its captions and
 * formatted win, and awaits ShowOverGame. ShowOverGame adds the popup as a game component, waits
 * for its Close event and then removes it. The shared _closedByPlayer flag separates an ignored
 * bonus from other non-completed closes, and the popup is disposed when Show returns.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.UI;
using Core.Utils;
using BRITEVEX.AutofacExtensions.Factories;

namespace BRITEVEX.Machines.UI.Popups.BonusRestore
{
    public partial class BonusRestorePopup
    {
        /// <summary>
        /// Set by the back button or the close button, and read only after the popup has closed.
        /// </summary>
        private bool _closedByPlayer;

        protected override void OnBackButton()
        {
            _closedByPlayer = true;
            base.OnBackButton();
        }

        public static async Task<OperationResult<BonusRestorePopupResult>> Show(CommandFactory commandFactory, double win,
            Func<double, string> winFormatter, SYDENOR.Common.View.UIFactory uiFactory, BonusRestorePopupContext context)
        {
            var popup = await TaskUtils.Run(() => uiFactory.CreateAndInitialize<BonusRestorePopup>());
            using (popup)
            {
                // Without a formatter the win is printed in the invariant culture, so 1234.5 gives
                // "1234.5" whatever the device locale.
                popup.SetTexts(context, winFormatter == null ? win.ToString(System.Globalization.CultureInfo.InvariantCulture) : winFormatter(win));
                if (popup._closeBtn != null)
                    popup._closeBtn.Clicked += () => popup._closedByPlayer = true;

                var result = await popup.ShowOverGame();
                // Defers the rest of Show, including disposal at the end of the using block, to a
                // later continuation instead of running it inline where the close completed the
                // wait.
                await Task.Yield();
                // A completed result takes precedence over the player flag; when neither applies,
                // the returned result is empty.
                if (result.IsCompleted)
                    return new OperationResult<BonusRestorePopupResult>(BonusRestorePopupResult.StartBonus);
                if (popup._closedByPlayer)
                    return new OperationResult<BonusRestorePopupResult>(BonusRestorePopupResult.IgnoreBonus);
                return new OperationResult<BonusRestorePopupResult>();
            }
        }

        private void SetTexts(BonusRestorePopupContext context, string win)
        {
            SetText(_sceneObject, "TitleTxt", context?.UpperCaption);
            SetText(_sceneObject, "WinValueTxt", win);
            SetText(_sceneObject, "IntroTxt", context?.BottomCaption);
            if (_playBtn != null)
                SetText(_playBtn, "BtnName", context?.ButtonText);
        }

        private static void SetText(SceneObject parent, string id, string text)
        {
            // A null caption leaves the scene's own text in place, and a missing label is skipped.
            if (text == null)
                return;
            var label = parent.FindById<TextSceneObject>(FastString.Make(id));
            if (label != null)
                label.Text = text;
        }

        private async Task<OperationResult<Unit>> ShowOverGame()
        {
            var game = Game;
            game.AddComponent(this);
            try
            {
                // Subscribes to Close before OnShow, so a close raised while the popup is being
                // shown is still caught.
                var closed = TaskUtils.FromEvent<OperationResult<Unit>>(a => Close += a, a => Close -= a, CancellationToken.None);
                OnShow();
                return await closed.ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
                return new OperationResult<Unit>();
            }
            finally
            {
                // Runs after success, cancellation or failure, so the popup does not stay attached
                // to the game.
                game.RemoveComponent(this);
            }
        }
    }
}
