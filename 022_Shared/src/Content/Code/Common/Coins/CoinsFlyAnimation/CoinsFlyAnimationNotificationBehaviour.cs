/*
 * Moves one coin in a coin fly animation. Reset sets the coin node and settings and draws a random
 * easing strength, lifetime, start angle and spin; UpdateCoin then advances the coin by the
 * elapsed time each frame until its lifetime runs out. Horizontal motion follows the eased curve
 * while vertical motion is linear in time, which bends the path between start and finish. Reset
 * must run before the first UpdateCoin, which reads the coin, settings and tween function that
 * Reset sets.
 */
using System;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Utils;

namespace BRITEVEX.CoinsFlyAnimation.Api.Settings
{
    public class CoinsFlyAnimationNotificationBehaviour : ICoinsFlyAnimationBehaviour
    {
        private readonly Random _random;
        private Func<float, float> _tweenFunction;

        private CoinsFlyAnimationSettings _settings;

        private float _currentLifeTime;
        private float _totalLifetime;

        private float _rotationVelocity;

        public CoinsFlyAnimationNotificationBehaviour()
        {
            _random = new Random();
        }

        /// <summary>
        /// False straight after construction, since both times are 0; after Reset it stays true
        /// while the elapsed time is below the drawn lifetime.
        /// </summary>
        public bool IsAlive => _totalLifetime > _currentLifeTime;

        public void UpdateCoin(float delta)
        {
            _currentLifeTime += delta;

            // Once the lifetime is spent the coin stays where it was last placed; it is not
            // snapped to the finish point.
            if (!IsAlive)
            {
                return;
            }

            Coin.TransformModel.Angle += _rotationVelocity * delta;

            // Fraction of the lifetime elapsed, from 0 up to just below 1 here, because the alive
            // check has already run.
            var remainingTimeInterpolation = _currentLifeTime / _totalLifetime;
            var positionInterpolation = _tweenFunction(remainingTimeInterpolation);

            float horizontalDelta = _settings.CoinsFinishPosition.X - _settings.CoinsStartPosition.X;
            float verticalDelta = _settings.CoinsFinishPosition.Y - _settings.CoinsStartPosition.Y;
            Coin.TransformModel.PositionX = _settings.CoinsStartPosition.X + horizontalDelta * positionInterpolation;
            // Y uses the raw fraction and X the eased one: at fraction 0.5, Y is halfway while X
            // depends on the curve.
            Coin.TransformModel.PositionY = _settings.CoinsStartPosition.Y + verticalDelta * remainingTimeInterpolation;
        }

        public void Reset(AbstractNode coin, CoinsFlyAnimationSettings settings)
        {
            Coin = coin;
            _settings = settings;

            // Easing strength is drawn uniformly from 0.3 up to 1.7.
            _tweenFunction = TweenersBulder.Quad.BuildEaseInOnUnitInterval((float) (0.3 + 1.4 * _random.NextDouble()));

            _currentLifeTime = 0;
            float flightDurationDeltaHalf = _settings.CoinFlightDuration - _settings.CoinFlightDurationDelta / 2;
            // Lifetime is uniform in [duration - delta/2, duration + delta/2); with the defaults
            // 1000 and 250 that gives 875 to 1125.
            _totalLifetime = flightDurationDeltaHalf + (float) _random.NextDouble() * _settings.CoinFlightDurationDelta;

            coin.TransformModel.Angle = ((float) _random.NextDouble() * 360);
            float rotationVelocityDeltaHalf = _settings.RotationVelocity - _settings.RotationVelocityDelta / 2;
            // Spin uses the same centred spread: the defaults 1500 and 1000 give a rate from 1000
            // to 2000.
            _rotationVelocity = rotationVelocityDeltaHalf + (float) _random.NextDouble() * _settings.RotationVelocityDelta;
        }

        public AbstractNode Coin { get; private set; }
    }
}
