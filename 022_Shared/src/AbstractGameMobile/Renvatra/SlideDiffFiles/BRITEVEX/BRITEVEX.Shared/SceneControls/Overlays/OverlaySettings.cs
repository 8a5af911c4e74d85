/*
 * Holds the timing and fade values for overlay animations: durations in milliseconds, fade start
 * and end values, and easing functions for the fade and for the indicator's appearance. The
 * parameterless constructor sets every field to its default. The four-value constructor chains to
 * it and then overwrites the durations and fade values, so both easing functions always keep their
 * defaults.
 */
using System;
using Evtero.Utils.Tweeners;

namespace BRITEVEX.CommonViews.Overlays
{
    public class OverlaySettings
    {
        public const int DefaultFadeInDurationMs = 1000;
        public const int DefaultAppearDurationMs = 1000;

        public const float DefaultFadeStartValue = 0f;
        public const float DefaultFadeEndValue = 0.7f;

        public readonly int FadeInDurationMs;
        public readonly int LoadingIndicatorAppearDurationMs;

        public readonly float FadeStartValue;
        public readonly float FadeEndValue;

        public readonly Func<float, float> FadeInInterpolationFunction;
        public readonly Func<float, float> LoadingIndicatorAppearInterpolationFunction;

        /// <summary>
        /// This shared instance gives a 1000 ms fade from 0 to 0.7 and a 1000 ms indicator
        /// appearance.
        /// </summary>
        public static OverlaySettings Default = new OverlaySettings(
            DefaultFadeInDurationMs, DefaultAppearDurationMs,
            DefaultFadeStartValue, DefaultFadeEndValue);

        public OverlaySettings(int fadeInDurationMs, int appearDurationMs, float fadeStartValue, float fadeEndValue)
            : this()
        {
            FadeInDurationMs = fadeInDurationMs;
            LoadingIndicatorAppearDurationMs = appearDurationMs;
            FadeStartValue = fadeStartValue;
            FadeEndValue = fadeEndValue;
        }

        public OverlaySettings()
        {
            FadeInDurationMs = DefaultFadeInDurationMs;
            LoadingIndicatorAppearDurationMs = DefaultAppearDurationMs;
            FadeStartValue = DefaultFadeStartValue;
            FadeEndValue = DefaultFadeEndValue;
            FadeInInterpolationFunction = Quad.EaseInOnUnitIntervalDelegate;
            LoadingIndicatorAppearInterpolationFunction = Cubic.EaseInOnUnitInterval;
        }
    }
}
