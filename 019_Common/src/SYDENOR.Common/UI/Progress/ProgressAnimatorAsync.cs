/*
 * Wraps a ProgressAnimator so each Animate call returns a Task that completes with true when the
 * animator reports its end, or with false when a later Animate call replaces it or the wrapper is
 * disposed. The end callback runs the caller's onEnd before completing the current task.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext.Utils;

namespace SYDENOR.Common.UI.Progress
{
    public class ProgressAnimatorAsync : IDisposable
    {
        private readonly ProgressAnimator _animator;
        private readonly Action _onEnd;
        private TaskCompletionSource<bool> _completion;

        public ProgressAnimatorAsync(IFramePulse pulse, double initialValue, Action<double> setter, Action onStart = null, Action onEnd = null)
        {
            _onEnd = onEnd;
            _animator = new ProgressAnimator(pulse, initialValue, setter, onStart, OnAnimationEnded);
        }

        public double LastValue
        {
            get { return _animator.LastValue; }
        }

        public Task Animate(double from, double to, float durationMs)
        {
            // The new source is stored before the old task is completed, so code resumed by the
            // old task's false result finds the new animation's source in place.
            var previous = _completion;
            _completion = new TaskCompletionSource<bool>();
            var task = _completion.Task;
            if (previous != null)
                previous.TrySetResult(false);
            _animator.Animate(from, to, durationMs);
            return task;
        }

        private void OnAnimationEnded()
        {
            if (_onEnd != null)
                _onEnd();
            var completion = _completion;
            // Cleared so a later Dispose does not touch a task that already finished.
            _completion = null;
            if (completion != null)
                completion.TrySetResult(true);
        }

        public void Dispose()
        {
            _animator.Dispose();
            var completion = _completion;
            _completion = null;
            if (completion != null)
                completion.TrySetResult(false);
        }
    }
}
