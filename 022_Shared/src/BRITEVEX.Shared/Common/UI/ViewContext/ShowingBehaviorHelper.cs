/*
 * Holds the settings and preset combinations used to show a child node over a view, with optional
 * scale, fade and snapshot effects. FadeSettings and ScaleSettings are mutable groups of fields,
 * and their parameterless constructors fill in the ShowingBehaviorHelper defaults.
 * GenericShowingBehavior reads its Flags on each Show call, passes the matching settings to a
 * ShowingBehaviors builder and runs the result. The helper extensions change a behavior's settings
 * in place and return the same instance, so calls can be chained.
 */
using System;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.UI.Controls;

namespace SYDENOR.Common.UI.ViewContext
{
    public class FadeSettings
    {
        /// <summary>
        /// Default touch handler for the fade layer; it accepts every touch event it receives.
        /// </summary>
        public static readonly Action<AbstractTouchEvent> NoFadeTouchEventAction = (AbstractTouchEvent e) => e.Accept();

        /// <summary>
        /// With these defaults the fade value animates from 0.8 × 0.6 = 0.48 to 0.8 × 1.0 = 0.8,
        /// because the parts factory multiplies each interpolated value by FadeCoefficient.
        /// </summary>
        public FadeSettings()
            : this(
                duration: ShowingBehaviorHelper.DefaultShowDuration,
                fadeFrom: 0.6f,
                fadeTo: 1.0f,
                fadeCoefficient: ShowingBehaviorHelper.DefaultFadeCoefficient,
                initialFadeCoefficient: ShowingBehaviorHelper.InitialFadeCoefficient,
                fadeTouchAction: NoFadeTouchEventAction)
        { }

        public FadeSettings(float duration, float fadeFrom, float fadeTo, float fadeCoefficient, float initialFadeCoefficient, Action<AbstractTouchEvent> fadeTouchAction)

        {
            Animate = true;
            Duration = duration;
            FadeFrom = fadeFrom;
            FadeTo = fadeTo;
            FadeCoefficient = fadeCoefficient;
            InitialFadeCoefficient = initialFadeCoefficient;
            OnTouchEvent = fadeTouchAction;
        }

        /// <summary>
        /// Starting Fade value of the fade node before any animation runs; the snapshot fade path
        /// does not read it.
        /// </summary>
        public float InitialFadeCoefficient;
        public bool Animate;
        public float FadeFrom;
        public float FadeTo;
        public float Duration;
        public float FadeCoefficient;
        public Action<AbstractTouchEvent> OnTouchEvent;
    }

    public class ScaleSettings
    {
        public ScaleSettings():
            this(
                duration: ShowingBehaviorHelper.DefaultShowDuration,
                scaleFrom: ShowingBehaviorHelper.DefaultScaleFrom,
                scaleTo: ShowingBehaviorHelper.DefaultScaleTo)
        { }

        public ScaleSettings(float duration, float scaleFrom, float scaleTo)
        {
            Duration = duration;
            ScaleFrom = scaleFrom;
            ScaleTo = scaleTo;
        }
        
        public float ScaleFrom;
        public float ScaleTo;
        public float Duration;
    }
    
    public class GenericShowingBehavior<TScene> : IShowingBehavior<TScene>
        where TScene : AbstractNode
    {
        public readonly ScaleSettings ScaleSettings = new ScaleSettings();
        public readonly FadeSettings FadeSettings = new FadeSettings();
        /// <summary>
        /// Combination of ShowingBehaviorOptions bits; with no bits set, Show only adds the child
        /// to the view.
        /// </summary>
        public ShowingBehaviorOptions Flags;

        public IDisposable Show(TScene view, TScene child)
        {
            var behaviorBuilder = ShowingBehaviors<TScene>.Build(view, child);
            if ((Flags & ShowingBehaviorOptions.Fade) == ShowingBehaviorOptions.Fade)
            {
                behaviorBuilder.Fade(FadeSettings);
            }

            if ((Flags & ShowingBehaviorOptions.Scale) == ShowingBehaviorOptions.Scale)
            {
                behaviorBuilder.Scale(ScaleSettings);
            }

            if ((Flags & ShowingBehaviorOptions.Snapshot) == ShowingBehaviorOptions.Snapshot)
            {
                behaviorBuilder.Snapshot();
            }

            var showingBehavior = behaviorBuilder.Build();

            // If attaching throws part-way, all built parts are disposed in reverse order before
            // the exception is rethrown, so their cleanup actions still run.
            try
            {
                showingBehavior.Show();
            }
            catch
            {
                showingBehavior.Dispose();
                throw;
            }

            return showingBehavior;
        }
    }
    
    public static class ShowingBehaviorHelper
    {
        public const float DefaultFadeCoefficient = 0.8f;
        public const float DefaultScaleFrom = 0.6f;
        public const float DefaultScaleTo = 1.0f;
        public const float DefaultShowDuration = 500;
        public const float InitialFadeCoefficient = 1.0f;

        public static GenericShowingBehavior<TScene> ConfigureFade<TScene>(this GenericShowingBehavior<TScene> showingBehavior, Action<FadeSettings> configureAction) 
            where TScene : AbstractNode
        {
            configureAction(showingBehavior.FadeSettings);
            return showingBehavior;
        }
        
        /// <summary>
        /// Invokes the factory once and configures the instance it returns.
        /// </summary>
        public static GenericShowingBehavior<TScene> ConfigureFade<TScene>(Func<GenericShowingBehavior<TScene>> showingBehavior, Action<FadeSettings> configureAction)
            where TScene : AbstractNode
        {
            return ConfigureFade(showingBehavior(), configureAction);
        }

        /// <summary>
        /// Mutates the behavior's shared ScaleSettings instance, so the change applies to every
        /// later Show call.
        /// </summary>
        public static GenericShowingBehavior<TScene> ConfigureScale<TScene>(this GenericShowingBehavior<TScene> showingBehavior, Action<ScaleSettings> configureAction) 
            where TScene : AbstractNode
        {
            configureAction(showingBehavior.ScaleSettings);
            return showingBehavior;
        }
    }
}
