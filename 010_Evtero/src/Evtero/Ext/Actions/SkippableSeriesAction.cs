/*
 * A series action that hands its actions to SeriesAction and adds no behaviour of its own.
 */
using System.Collections.Generic;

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
