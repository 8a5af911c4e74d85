using Evtero.Actions;
using Evtero.Scene.V3.Widgets;

namespace SYDENOR.Common.UI.Controls
{
	/// <summary>
	/// An interval action moving a V3 progress bar's value from one value to another over the duration (ms), as the
	/// friend scoreboard's notification fades in and out through its bar.
	/// </summary>
	public class AnimateProgressBarValueAction : InterpolateAction<float>
	{
		public AnimateProgressBarValueAction(ProgressBarNode progressBar, float from, float to, int duration)
		{
			WithParameters(duration, from, to, (start, end, t) => start + (end - start) * t);
			ValueChange += current => progressBar.Numeric.Value = current;
		}
	}
}
