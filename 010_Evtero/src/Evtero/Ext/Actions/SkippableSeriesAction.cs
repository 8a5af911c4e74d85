using System.Collections.Generic;
using Evtero.Actions;

namespace Evtero.Ext.Actions
{
	/// <summary>
	/// A series of actions that may be cut short: ending it before it is done (a skip) ends the running action and
	/// runs every later one through at once, so each leaves its last state, as <see cref="SeriesAction"/> does.
	/// </summary>
	public class SkippableSeriesAction : SeriesAction
	{
		public SkippableSeriesAction(IList<AbstractIntervalAction> actions)
			: base(actions)
		{
		}
	}
}
