/*
 * Tweens a node from its current position to a target with a quintic ease-in-out, driven by the
 * game's frame pulse, and completes one task when the move ends or is cancelled. The completion
 * source is made once per instance, so a second move cannot complete it again; one instance serves
 * one move.
 */
namespace BRITEVEX.SlotoCardsV2.Common.Animation
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Evtero;
    using Evtero.Scene.V3;
    using SYDENOR.Common.TinyTween;

    public class MoveAnimation : IDisposable
    {
        private readonly Vector2Tween _tween;
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly TaskCompletionSource<Unit> _completionSource;
        private AbstractNode _node;

        public MoveAnimation(AbstractNode node)
        {
            _node = node;
            _tween = new Vector2Tween();
            _cancellationTokenSource = new CancellationTokenSource();
            _completionSource = new TaskCompletionSource<Unit>();
        }

        /// <summary>
        /// Cancel runs first so the handler is removed and the task completed before the token
        /// source is disposed and the node dropped.
        /// </summary>
        public void Dispose()
        {
            Cancel();
            _cancellationTokenSource.Dispose();
            _node = null;
        }

        public Task<Unit> ObserveAnimation()
        {
            return _completionSource.Task;
        }

        public void MoveTo(Vector2D target, float duration)
        {
            _node.Game.FramePulse.FramePulsate += Update;
            var position = _node.TransformModel.Position;
            // The origin is read at call time, so the tween starts from wherever the node stands
            // now.
            _tween.Start(position, target, duration, ScaleFuncs.QuinticEaseInOut);
        }

        public void Cancel()
        {
            if (_tween.State != TweenState.Stopped)
            {
                _tween.Stop(StopBehavior.ForceComplete);
            }
            _cancellationTokenSource.Cancel();
            FinishMove();
        }

        private void Update(float elapsedTime)
        {
            if (_cancellationTokenSource.IsCancellationRequested)
            {
                FinishMove();
                return;
            }
            _tween.Update(elapsedTime);
            // FinishMove unsubscribes here, yet the final tween value is still written below, so
            // the node lands on the end value.
            if (_tween.State == TweenState.Stopped)
            {
                FinishMove();
            }
            _node.TransformModel.Position = _tween.CurrentValue;
        }

        private void FinishMove()
        {
            _node.Game.FramePulse.FramePulsate -= Update;
            // Reached from both Cancel and Update; this check keeps repeated calls harmless, since
            // a second SetResult would throw.
            if (_completionSource.Task.IsCompleted)
            {
                return;
            }
            _completionSource.SetResult(Unit.Nothing);
        }
    }
}
