using System.Collections.Generic;
using Evtero.Actions;

namespace Evtero.Ext.Actions
{
	public class SkippableSeriesAction : SeriesAction
	{
		public SkippableSeriesAction(IList<AbstractIntervalAction> actions)
			: base(actions)
		{
		}
	}
}
