/*
 * Ties one overlay to a view. The constructor puts a FadeNode canvas holding the loading indicator
 * onto the view, then starts a parallel animation that fades the canvas and raises the indicator's
 * alpha from 0 to 255. The canvas accepts every touch event. ChangeViewContext moves the canvas to
 * another view. Hide detaches the indicator from the canvas, removes the canvas, stops the
 * animation and resets the indicator.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Components;
using Evtero.Ext.Scene;
using Evtero.Utils;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Extensions;

namespace BRITEVEX.CommonViews.Overlays
{
    public class OverlayItem
    {
        public LoadingIndicatorContainer LoadingIndicator;
        public IViewContext ViewContext;

        public FadeNode Canvas;
        public ActionActivator Activator;

        public OverlayItem(IViewContext viewContext, LoadingIndicatorContainer loadingIndicator, OverlaySettings settings)
        {
            ViewContext = viewContext;
            LoadingIndicator = loadingIndicator;
            // This call must come before AddActivator, because AddActivator animates the Canvas
            // field that this call sets.
            AddFadeCanvas(LoadingIndicator, ViewContext);
            AddActivator(Canvas, settings);
        }

        private void AddFadeCanvas(LoadingIndicatorContainer loadingIndicator, IViewContext viewContext)
        {
            // The canvas starts at the default start value (0), and the activator then drives Fade
            // from settings.FadeStartValue.
            Canvas = new FadeNode(loadingIndicator.Game, OverlaySettings.DefaultFadeStartValue);
            Canvas.TransformModel.CalculateWorldParams(viewContext.View.TransformModel);
            Canvas.TouchEvent += (w, e) => e.Accept();
            Canvas.AddChild(loadingIndicator);
            viewContext.View.AddChild(Canvas);
        }

        private void AddActivator(FadeNode canvas, OverlaySettings settings)
        {
            // Both tracks run together on the canvas frame pulse. Example with
            // OverlaySettings.Default: the canvas fade goes from 0 to 0.7 over 1000 ms and the
            // indicator alpha from 0 to 255 over 1000 ms, each eased by its own settings function.
            var interval = new ParallelInterval(
                new InterpolateIntervalAction<float>()
                    .WithParameters(settings.FadeInDurationMs,
                        settings.FadeStartValue, settings.FadeEndValue, MathHelper.LinearInterpolation)
                    .WithAction(v => canvas.Fade = v)
                    .WithTimeFunction(settings.FadeInInterpolationFunction),
                new InterpolateIntervalAction<int>()
                    .WithParameters(settings.LoadingIndicatorAppearDurationMs, 0, 255,
                        MathHelper.LinearInterpolation)
                    .WithAction(v => LoadingIndicator.TransformModel.Color = new Color(255, 255, 255, v))
                    .WithTimeFunction(settings.LoadingIndicatorAppearInterpolationFunction)
                );


            Activator = new ActionActivator(canvas.FramePulse, interval);
            Activator.Start();
        }

        public void ChangeViewContext(IViewContext context)
        {
            Canvas.RemoveFromParent(ComponentRemoveMode.Default);
            context.View.AddChild(Canvas);
            ViewContext = context;
        }

        public void Hide()
        {
            Canvas.RemoveChild(LoadingIndicator);
            Canvas.RemoveFromParent();
            Activator.Stop();
            LoadingIndicator.Reset();
        }
    }
}
