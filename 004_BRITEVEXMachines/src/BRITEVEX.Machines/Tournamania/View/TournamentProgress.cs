/*
 * Drives a tournament countdown view from the time left and the total duration. It computes
 * LeftShare as the fraction remaining and shows it either on a progress bar's numeric range or by
 * scaling a plain scene object horizontally. It also writes the formatted time into the timer text
 * and invokes the callback once each time the whole-second count changes.
 */
using System;
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Machines.Tournamania.View
{
    public class TournamentProgress
    {
        private readonly TextSceneObject _timerText;
        private readonly ProgressBar _progressBar;
        private readonly SceneObject _progressElement;
        private readonly bool _isShortForm;
        private Vector2D _elementScale;
        private int _lastSecondsLeft = -1;

        public TournamentProgress(TextSceneObject timerText, ProgressBar progressBar, bool isShortForm)
        {
            _timerText = timerText;
            _progressBar = progressBar;
            _isShortForm = isShortForm;
        }

        public TournamentProgress(TextSceneObject timerText, SceneObject progressElement)
        {
            _timerText = timerText;
            _progressBar = progressElement as ProgressBar;
            if (_progressBar == null && progressElement != null)
            {
                _progressElement = progressElement;
                // The starting scale is kept so that Update scales from it each time instead of
                // compounding.
                _elementScale = progressElement.Model.Scale;
            }
        }

        public float LeftShare { get; private set; }

        public void Update(TimeSpan leftToEnd, TimeSpan duration, Action<int> secondChanged = null)
        {
            if (leftToEnd < TimeSpan.Zero)
                leftToEnd = TimeSpan.Zero;

            // Capped at 1, and 0 for a non-positive duration; for example, 30 minutes left of 2
            // hours gives 0.25.
            LeftShare = duration.Ticks > 0 ? Math.Min(1f, (float) leftToEnd.Ticks / duration.Ticks) : 0f;

            if (_progressBar != null)
            {
                var numeric = _progressBar.Numeric;
                numeric.Value = numeric.Min + (numeric.Max - numeric.Min) * LeftShare;
            }
            else if (_progressElement != null)
            {
                _progressElement.Model.Scale = new Vector2D(_elementScale.X * LeftShare, _elementScale.Y);
            }

            // Rounded up, so 0.2 seconds left still counts as 1 and only exactly zero gives 0.
            var secondsLeft = (int) Math.Ceiling(leftToEnd.TotalSeconds);
            if (_timerText != null)
                _timerText.Text = Format(leftToEnd);

            if (secondsLeft != _lastSecondsLeft)
            {
                _lastSecondsLeft = secondsLeft;
                if (secondChanged != null)
                    secondChanged(secondsLeft);
            }
        }

        private string Format(TimeSpan left)
        {
            var totalHours = (int) left.TotalHours;
            // The short form drops seconds once an hour or more remains, so 1:05:09 left shows as
            // 1:05; hours use TotalHours, so 26 hours shows as 26:xx.
            if (_isShortForm && totalHours > 0)
                return string.Format("{0}:{1:00}", totalHours, left.Minutes);
            if (totalHours > 0)
                return string.Format("{0}:{1:00}:{2:00}", totalHours, left.Minutes, left.Seconds);
            return string.Format("{0:00}:{1:00}", left.Minutes, left.Seconds);
        }
    }
}
