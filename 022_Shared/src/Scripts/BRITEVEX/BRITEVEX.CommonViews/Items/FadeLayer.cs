/*
 * Puts a FadeNode into a given container and sets its fade value, either at once or animated by an
 * Animator driven by the game's frame pulse. ShowFade adds the node only when it is absent, so
 * repeated calls reuse one child. RemoveFade cancels the current token and detaches the node.
 * Animation frames check that token, so frames arriving after RemoveFade leave the value alone.
 */
namespace BRITEVEX.CommonViews.Items
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Evtero;
    using Evtero.Ext;
    using Evtero.Ext.Scene;
    using Evtero.Ext.Utils;
    using Evtero.Scene.V3;
    using Nito.AsyncEx;

    public class FadeLayer : AbstractNode
    {
        private readonly ContainerNode _container;

        private readonly FadeNode _fade;

        private readonly Animator _fadeAnimator;
        private CancellationTokenSource _cancellation;

        // value chosen
        public FadeLayer(Game game, ContainerNode container) : this(game, container, 0)
        {
        }

        /// <summary>
        /// drawOrder is applied to the FadeNode that is placed in the container, not to this layer.
        /// </summary>
        public FadeLayer(Game game, ContainerNode container, int drawOrder) : base(game)
        {
            _container = container;
            _fade = new FadeNode(Game, 0)
            {
                DrawOrder = drawOrder
            };

            _fadeAnimator = new Animator(Game.FramePulse);
        }

        public void ShowFade(float fadeCoeficient)
        {
            _fade.Fade = fadeCoeficient;

            if (!_container.Children.Contains(_fade))
            {
                _container.AddChild(_fade);
            }
        }

        public void ShowFadeAnimated(float fadeCoeficientFrom, float fadeCoeficientTo, float duration,
            Func<float, float> timeFunc = null, Action onDone = null)
        {
            // The lambda below reads this field on every frame, so cancelling the current source
            // through RemoveFade makes UpdateFade ignore later frames.
            _cancellation = new CancellationTokenSource();
            // Adds the node with its start value before the first animation frame arrives.
            ShowFade(fadeCoeficientFrom);

            _fadeAnimator.LinearInterpolationWithDone(duration, fadeCoeficientFrom, fadeCoeficientTo,
                f => UpdateFade(f, _cancellation.Token), timeFunc, onDone);
        }

        public Task ShowFadeAnimatedAsync(float fadeCoeficientFrom, float fadeCoeficientTo, float duration)
        {
            var tcs = new TaskCompletionSource();

            // The returned task completes only when the animator invokes onDone.
            ShowFadeAnimated(fadeCoeficientFrom, fadeCoeficientTo, duration, null, () => { tcs.SetResult(); });

            return tcs.Task;
        }

        public void RemoveFade()
        {
            _cancellation?.Cancel();
            _container.RemoveChild(_fade);
        }

        protected override void Dispose(bool disposing)
        {
            // Runs whether or not disposing is true, and before the owned animator, node and token
            // source are disposed.
            RemoveFade();

            if (disposing)
            {
                _fadeAnimator.Dispose();
                _fade.Dispose();
                _cancellation.DisposeIfNotNull();
            }

            base.Dispose(disposing);
        }

        private void UpdateFade(float value, CancellationToken cancellationToken)
        {
            // Skips frames delivered after RemoveFade cancelled the token, so a finished fade is
            // not reapplied to a detached node.
            if (!cancellationToken.IsCancellationRequested)
            {
                _fade.Fade = value;
            }
        }
    }
}
