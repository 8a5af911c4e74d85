/*
 * Tweens a progress bar's numeric value linearly between from and to over duration, writing each
 * step to the bar.
 */
using Evtero.Actions;
using Evtero.Scene.V3.Widgets;

namespace SYDENOR.Common.UI.Controls
{
	public class AnimateProgressBarValueAction : InterpolateAction<float>
	{
		public AnimateProgressBarValueAction(ProgressBarNode progressBar, float from, float to, int duration)
		{
			WithParameters(duration, from, to, (start, end, t) => start + (end - start) * t);
			ValueChange += current => progressBar.Numeric.Value = current;
		}
	}
}
