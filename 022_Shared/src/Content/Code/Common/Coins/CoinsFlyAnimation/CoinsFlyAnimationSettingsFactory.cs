/*
 * Settings for a coin fly animation, plus a factory that fills in defaults: 16 coins emitted over
 * 2000, flights of 1000 plus or minus 125, spins of 1500 plus or minus 500, and a delegate that
 * builds a CoinsFlyAnimationNotificationBehaviour. DefaultFromNode and DefaultFromWorldPoint add
 * only the start position; the finish position, BalanceDelta and TargetSize are left for the
 * caller.
 */
using System;
using Evtero;
using Evtero.Scene.V3;

namespace BRITEVEX.CoinsFlyAnimation.Api.Settings
{
    public class CoinsFlyAnimationSettings
    {
        public int CoinsCount;
        public float CoinEmissionDuration;
        public int BalanceDelta;

        public float CoinFlightDuration;
        public float CoinFlightDurationDelta;
        public float RotationVelocity;
        public float RotationVelocityDelta;

        public Vector2D CoinsStartPosition;
        public Vector2D CoinsFinishPosition;
        public Size  TargetSize = Size.Empty;
        /// <summary>
        /// The default delegate returns a new behaviour on each call, so every behaviour keeps its
        /// own random state.
        /// </summary>
        public Func<ICoinsFlyAnimationBehaviour> CoinsAnimationFactory;

    }
    
     public class CoinsFlyAnimationSettingsFactory
    {
        public static CoinsFlyAnimationSettings GetDefaultAnimationSettings()
        {
            // A fresh object on each call, so callers can change the result without affecting
            // other animations.
            return new CoinsFlyAnimationSettings
            {
                CoinsCount = 16,
                CoinEmissionDuration = 2000,

                CoinFlightDuration = 1000,
                CoinFlightDurationDelta = 250,

                RotationVelocity = 1500,
                RotationVelocityDelta = 1000,
        
                CoinsAnimationFactory = () => new CoinsFlyAnimationNotificationBehaviour()
            };  
        }
    
        public static CoinsFlyAnimationSettings DefaultFromNode(AbstractNode startPositionNode)
        {
            var animationSettings = GetDefaultAnimationSettings();
            // Takes the node's world-space position, not its local one.
            animationSettings.CoinsStartPosition = startPositionNode.TransformModel.WorldTransform.Position;
            return animationSettings;
        }
    
        public static CoinsFlyAnimationSettings DefaultFromWorldPoint(Vector2D position)
        {
            var animationSettings = GetDefaultAnimationSettings();
            animationSettings.CoinsStartPosition = position;
            return animationSettings;
        }
    }
}
