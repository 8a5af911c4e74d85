/*
 * A timed action that counts the number in text labels from a start value to an end value, writing
 * every label on each update. One constructor pair takes an explicit start. The other pair takes
 * only the end and reads the start from the first label's text when `Begin` runs. Each update maps
 * elapsed time linearly onto the range, and the action finishes early once the computed value
 * passes the end.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Evtero.Actions;
using Evtero.Scene;

namespace MinigameEngine.Infrastructure.Executor.CustomAction
{
    public class IncrementingDigitAction : AbstractIntervalAction
    {
        private readonly List<BaseTextLabel> _textSceneObjects;
        /// <summary>
        /// When true, `StartValue` and `_delta` are left unset until `Begin` parses the label text.
        /// </summary>
        private readonly bool _startFromCurrent;
        private long _delta;
        private bool _isDone;
        private long _textValue;

        private IncrementingDigitAction(long start, long end, float duration)
        {
            UpdateStartValue(start, end);
            Duration = duration;

            _textSceneObjects = new List<BaseTextLabel>();
            _startFromCurrent = false;
        }

        private IncrementingDigitAction(long end, float duration)
        {
            EndValue = end;
            Duration = duration;

            _textSceneObjects = new List<BaseTextLabel>();
            _startFromCurrent = true;
        }
        
        public IncrementingDigitAction(IEnumerable<BaseTextLabel> texts, 
            long start, long end, float duration) : this(start, end, duration)
        {
            _textSceneObjects.AddRange(texts);
        }

        public IncrementingDigitAction(IEnumerable<BaseTextLabel> texts, 
            long end, float duration) : this(end, duration)
        {
            _textSceneObjects.AddRange(texts);
        }

        public long StartValue { get; private set; }

        public long EndValue { get; private set; }

        protected override bool Finished()
        {
            // Finishes either when the base timing does or when `Update` has overshot and called
            // `End`.
            return base.Finished() || _isDone;
        }

        public override void Begin()
        {
            if (_startFromCurrent)
            {
                // `First` throws if no labels were passed in.
                var text = _textSceneObjects.First();
                long value;
                // On a parse failure the out value is 0, so the count starts from zero. Allowing
                // thousands separators lets text written as "1,000" by `Update` read back as 1000.
                long.TryParse(text.Text,
                    NumberStyles.AllowThousands 
                    | NumberStyles.AllowLeadingWhite
                    | NumberStyles.AllowTrailingWhite
                    | NumberStyles.Integer,
                    CultureInfo.InvariantCulture, out value);

                UpdateStartValue(value, EndValue);
            }

            base.Begin();
        }

        private void UpdateStartValue(long start, long end)
        {
            StartValue = _textValue = start;
            EndValue = end;
            _delta = EndValue - StartValue;
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
            // The cast truncates: start 0, end 1000, duration 2 and elapsed 0.5 give 250. When the
            // start is above the end, as with 500 down to 100, the first value already exceeds
            // 100, so the else branch shows 100 and ends at once.
            _textValue = (long) (StartValue + (_delta)*elapsedtime/Duration);
            if (_textValue <= EndValue)
            {
                foreach (var textSceneObject in _textSceneObjects)
                {
                    // "#,0" with invariant culture groups thousands with commas, so 1234567 is
                    // shown as "1,234,567".
                    textSceneObject.Text = _textValue.ToString("#,0", CultureInfo.InvariantCulture);
                }
            }
            else
            {
                foreach (var textSceneObject in _textSceneObjects)
                {
                    textSceneObject.Text = EndValue.ToString("#,0", CultureInfo.InvariantCulture);
                }

                _isDone = true;
                End();
            }
        }
    }
}
