/*
 * Fades a canvas in or out by putting a FadeNode child on it and moving that node's Fade value in
 * a straight line between two fixed values. The constructor picks the duration and the start and
 * end values from Mode. Animate adds the node, runs a linear interpolation, waits the same
 * duration on the canvas's frame pulse, and then removes the node. The FadeNode is created once,
 * at the start value, so the first frame after it is added already shows that value. Dispose
 * removes the node and disposes it, so the instance cannot animate again after that.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Ext.Scene;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;

namespace BRITEVEX.Arena.Arena.LottoBonus.Animation
{
    using Game = Evtero.Game;
    public class LottoFadeAnimator : IDisposable
    {
        private const int FadeInDuration = 1000;
        private const int FadeOutDuration = 2000;

        private const float FadedOut = 0f;
        private const float FadedIn = 1f;

        private readonly Game _game;
        private readonly ContainerNode _canvas;
        private readonly int _fadeDuration;
        private readonly float _fadeStart;
        private readonly float _fadeEnd;

        private readonly FadeNode _fadeNode;

        public LottoFadeAnimator(Game game, ContainerNode canvas, Mode mode)
        {
            _game = game;
            _canvas = canvas;

            // FadeIn goes from 0 to 1 over 1000 ms; FadeOut goes from 1 to 0 over 2000 ms, twice
            // as long.
            switch (mode)
            {
                case Mode.FadeIn:
                    _fadeDuration = FadeInDuration;
                    _fadeStart = FadedOut;
                    _fadeEnd = FadedIn;
                    break;
                case Mode.FadeOut:
                    _fadeDuration = FadeOutDuration;
                    _fadeStart = FadedIn;
                    _fadeEnd = FadedOut;
                    break;
            }

            _fadeNode = new FadeNode(game, _fadeStart);
        }

        public async Task Animate()
        {
            _canvas.AddChild(_fadeNode);
            // The Animator is disposed when the using block ends, which is after the wait below,
            // so the interpolation gets its whole duration before it is torn down.
            using (var animator = new Animator(_game.FramePulse))
            {
                animator.LinearInterpolation(_fadeDuration, _fadeStart, _fadeEnd, v => _fadeNode.Fade = v);
                // The wait matches the interpolation length, so the node is removed only once Fade
                // has reached its end value.
                await GameTimer.Wait(_fadeDuration, _canvas.GetFramePulse());
            }
            _canvas.RemoveChild(_fadeNode);
        }

        public void Dispose()
        {
            // This runs even if Animate already removed the node, and then it releases the node
            // for good.
            _canvas.RemoveChild(_fadeNode);
            _fadeNode.Dispose();
        }

        public enum Mode
        {
            FadeIn,
            FadeOut
        }
    }
}
