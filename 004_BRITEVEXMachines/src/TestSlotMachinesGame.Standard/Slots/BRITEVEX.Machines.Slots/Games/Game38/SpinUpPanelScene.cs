/*
 * Drives a score panel in the scene. The constructor finds text fields, animated children and
 * placeholders by id once, and caches the length of each "show" state. Initialize picks the win
 * format and fills every text field. The Create* methods return interval actions for the caller to
 * run. They slide the panel, pop the multiplier or spins, or count a number up. The counting
 * actions send each step through the matching Set* method, so animated values use the same
 * formatting as direct updates.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using MinigameEngine.Infrastructure.Executor.CustomAction;

namespace BRITEVEX.Machines.Slots.Games.Game38 {

    internal class SpinUpPanelScene {
        private readonly SceneObject _panel;

        private readonly TextSceneObject _balanceText;
        private readonly TextSceneObject _multiplierText;
        private readonly TextSceneObject _spinsText;
        private readonly TextSceneObject _totalWinText;

        private readonly SceneObject _multiply;
        /// <summary>
        /// The length of the multiplier's "show" state. CreateMultiplyAnimation waits this long, so
        /// the action lasts as long as the state.
        /// </summary>
        private readonly float _multiplyDuration;
        private readonly SceneObject _spins;
        private readonly float _spinsDuration;

        private readonly SceneObject _bottomPlaceholder;
        private readonly SceneObject _topPlaceholder;

        [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Local", Justification = "Is a part of interface")]
        public SceneObject MultiplierPlaceholder { get; private set; }

        [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Local", Justification = "Is a part of interface")]
        public SceneObject SpinsPlaceholder { get; private set; }

        [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Local", Justification = "Is a part of interface")]
        public SceneObject TotalWinPlaceholder { get; private set; }

        /// <summary>
        /// Set only by Initialize. Until then it is null, and double.ToString treats a null format
        /// as general ("G") format.
        /// </summary>
        private string _totalWinFormat;

        public SceneObject Source => _panel;

        public SpinUpPanelScene(SceneObject panel, SceneObject bottomPlaceholder, SceneObject topPlaceholder) {
            _panel = panel;

            _bottomPlaceholder = bottomPlaceholder;
            _topPlaceholder = topPlaceholder;

            // All ids are looked up once here, and every later call reuses these cached objects.
            _balanceText = _panel.FindById<TextSceneObject>(new FastString("balance_text"));
            _multiplierText = _panel.FindById<TextSceneObject>(new FastString("panel_multiplayer_text"));
            _spinsText = _panel.FindById<TextSceneObject>(new FastString("panel_spins_text"));
            _totalWinText = _panel.FindById<TextSceneObject>(new FastString("total_win_text"));

            _multiply = _panel.FindById<SceneObject>(new FastString("multiplier"));
            _spins = _panel.FindById<SceneObject>(new FastString("spins"));

            MultiplierPlaceholder = _panel.FindById<SceneObject>(new FastString("multiplier_text_placeholder"));
            SpinsPlaceholder = _panel.FindById<SceneObject>(new FastString("win_spins_placeholder"));
            TotalWinPlaceholder = _panel.FindById<SceneObject>(new FastString("win_text_placeholder"));

            _multiplyDuration = _multiply.FindStateDuration(new FastString("show"));
            _spinsDuration = _spins.FindStateDuration(new FastString("show"));
        }

        public void Initialize(double balance, int multiplier, int spins, double totalWin, double bet) {
            // The bet decides the decimals. With a bet of 0.5, a win of 1234.5 shows as
            // "1,234.50". With a bet of 2, a win of 1234.7 shows as "1,235".
            _totalWinFormat = bet < 1 ? "#,0.00" : "#,0";

            SetBalanceText(balance);
            SetMultiplierText(multiplier);
            SetSpinsText(spins);
            SetTotalWinText(totalWin);
        }

        public void Show() {
            _panel.PostStateMachineEvent(new FastString("show_panel"));
        }

        public void Hide() {
            _panel.PostStateMachineEvent(new FastString("hide"));
        }

        public void SetBalanceText(double balance) {
            // Below 10,000,000 the balance keeps two decimals. At or above that, it is first
            // rounded to a whole number with midpoints going away from zero, so 12,345,678.5
            // becomes 12,345,679 before formatting.
            if (balance < 10000000) {
                _balanceText.Text = balance.ToString("#,0.00", CultureInfo.InvariantCulture);
            } else {
                var newBalance = Math.Round(balance, MidpointRounding.AwayFromZero);
                _balanceText.Text = newBalance.ToCommaSeparatedString();
            }
        }

        public void SetMultiplierText(int multiplier) {
            _multiplierText.Text = multiplier.ToString();
        }

        public void SetSpinsText(int spins) {
            _spinsText.Text = spins.ToString();
        }

        public void SetTotalWinText(double totalWin) {
            _totalWinText.Text = totalWin.ToString(_totalWinFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Posts show_panel at once and then moves the panel linearly from the bottom placeholder
        /// to the top one over a duration of 500. Show posts the same event but does not move the
        /// panel.
        /// </summary>
        public AbstractIntervalAction CreateShowAnimation() {
            return new SequenceAction(
                new FuncAction(() => _panel.PostStateMachineEvent(new FastString("show_panel")), true),
                new MoveFromToObject(_panel, _bottomPlaceholder, _topPlaceholder).WithInterpolateFunction(Vector2D.LinearInterpolation).WithDuration(500f)
                                                                 );
        }

        /// <summary>
        /// Returns the multiplier to "default" before posting "show". The trailing empty action
        /// lasts the cached show duration, so anything sequenced after this starts when the pop
        /// ends.
        /// </summary>
        public AbstractIntervalAction CreateMultiplyAnimation() {
            return new SequenceAction(
                new FuncAction(() => _multiply.PostStateMachineEvent(new FastString("default")), true),
                new FuncAction(() => _multiply.PostStateMachineEvent(new FastString("show")), true),
                new EmptyAction().WithDuration(_multiplyDuration)
                                     );
        }

        /// <summary>
        /// Follows the same pattern as the multiplier, using the spins object and its own cached
        /// show duration.
        /// </summary>
        public AbstractIntervalAction CreateSpinsAnimation() {
            return new SequenceAction(
                new FuncAction(() => _spins.PostStateMachineEvent(new FastString("default")), true),
                new FuncAction(() => _spins.PostStateMachineEvent(new FastString("show")), true),
                new EmptyAction().WithDuration(_spinsDuration)
                                     );
        }

        /// <summary>
        /// Interpolates linearly from `from` to `to` over the duration and sends each value to
        /// SetTotalWinText. Initialize must run first so the format is chosen.
        /// </summary>
        public AbstractIntervalAction CreateTotalWinTextAnimation(float duration, double from, double to) {
            var action = new InterpolateAction<double>().WithParameters(duration, from, to, MathHelper.LinearInterpolation);
            action.ValueChange += SetTotalWinText;
            return action;
        }

        /// <summary>
        /// Each value goes through SetBalanceText, so a count that crosses 10,000,000 switches
        /// mid-animation from two decimals to whole numbers.
        /// </summary>
        public AbstractIntervalAction CreateBalanceTextAnimation(float duration, double from, double to) {
            var action = new InterpolateAction<double>().WithParameters(duration, from, to, MathHelper.LinearInterpolation);
            action.ValueChange += SetBalanceText;
            return action;
        }

        /// <summary>
        /// Steps are integers pushed to SetSpinsText, so a count from 0 to 10 shows whole spin
        /// numbers only.
        /// </summary>
        public AbstractIntervalAction CreateSpinsTextAnimation(float duration, int from, int to) {
            var action = new InterpolateAction<int>().WithParameters(duration, from, to, MathHelper.LinearInterpolation);
            action.ValueChange += SetSpinsText;
            return action;
        }

    }

}
