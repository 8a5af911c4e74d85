/*
 * Instantly removes every drawn line from the renderer. Before the list is cleared, each line's
 * alpha is reset to 0xff, which undoes any fade a blink left on those line objects.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
    public class ClearLinesAction : BaseAction
    {
        private readonly IReelsLinesObject _lineRenderer;

        public ClearLinesAction(IReelsLinesObject lineRenderer)
        {
            _lineRenderer = lineRenderer;
        }

        protected override AbstractIntervalAction Build()
        {
            return new FuncAction(() =>
            {
                foreach (var t in _lineRenderer.DrawableLines)
                {
                    var c = t.Color;
                    t.Color = new Color(c.R, c.G, c.B, 0xff);
                }

                // Clearing comes after the loop; clearing first would leave no lines to reset.
                _lineRenderer.DrawableLines.Clear();
            }, true);
        }
    }
}
