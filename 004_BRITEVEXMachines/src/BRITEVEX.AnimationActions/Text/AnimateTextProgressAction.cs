/*
 * Counts a number shown in a node's text from one value to another over a duration, formatting
 * each value with the given formatter or with comma separators. In waiting mode the action itself
 * lasts the duration and updates the text on every step. Otherwise the action has zero length and
 * starts a nested Counter on the node, so counting continues after the action is done. Subclasses
 * can override UpdateValue to display values differently.
 */
using Evtero.Ext;
using Evtero.Scene.V3;
using SM.TextValueFormatter.Contracts;

namespace BRITEVEX.AnimationActions.Text
{
    public class AnimateTextProgressAction : AbstractIntervalAction
    {
        private readonly AbstractNode _node;
        private readonly double _fromValue;
        private readonly double _toValue;
        private readonly IValueFormatter _valueFormatter;
        private readonly bool _waitForProgressFinished;
        private readonly bool _setFinalValueOnEnd;
        private readonly float _countDuration;
        private Counter _detachedCounter;

        public AnimateTextProgressAction(AbstractNode node, double fromValue, double toValue, float duration,
            IValueFormatter valueFormatter = null, bool waitForProgressFinished = true, bool setFinalValueOnEnd = true)
        {
            _node = node;
            _fromValue = fromValue;
            _toValue = toValue;
            _valueFormatter = valueFormatter;
            _waitForProgressFinished = waitForProgressFinished;
            _setFinalValueOnEnd = setFinalValueOnEnd;
            _countDuration = duration;
            // Duration 0 in detached mode lets a surrounding sequence move on while the Counter
            // keeps counting.
            Duration = waitForProgressFinished ? duration : 0;
        }

        public override void Begin()
        {
            base.Begin();
            UpdateValue(_fromValue);
            if (!_waitForProgressFinished)
            {
                _detachedCounter = new Counter(this);
                _node.StartAction(_detachedCounter);
            }
        }

        public override void End()
        {
            // This applies only in waiting mode when the action is ended before completion: the
            // final value is written so an interrupted count does not leave a midway number. A
            // detached Counter is not stopped here.
            if (!IsDone && _waitForProgressFinished && _setFinalValueOnEnd)
                UpdateValue(_toValue);
            base.End();
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
            if (_waitForProgressFinished)
                UpdateValue(ValueAt(elapsedtime));
        }

        protected virtual void UpdateValue(double value)
        {
            ChangeTextAction.SetText(_node, _valueFormatter != null ? _valueFormatter.Format(value) : value.ToCommaSeparatedString());
        }

        private double ValueAt(float elapsed)
        {
            if (_countDuration <= 0 || elapsed >= _countDuration)
                return _toValue;
            // Linear interpolation: from 0 to 1000 over 2 with 0.5 elapsed gives 0 + 1000 * 0.5 /
            // 2 = 250. A duration of zero or less jumps straight to the end value.
            return _fromValue + (_toValue - _fromValue) * elapsed / _countDuration;
        }

        private class Counter : AbstractIntervalAction
        {
            private readonly AnimateTextProgressAction _owner;

            public Counter(AnimateTextProgressAction owner)
            {
                _owner = owner;
                // Counter reads the owner's count duration rather than its Duration, which is 0 in
                // detached mode.
                Duration = owner._countDuration;
            }

            protected override void Update(float elapsedtime, float lastupdatetime)
            {
                _owner.UpdateValue(_owner.ValueAt(elapsedtime));
            }
        }
    }
}
