/*
 * Limits the line count to RealLineCount. For example, 25 requested with RealLineCount 20 returns
 * 20. While RealLineCount is still at its default of 0, every request returns 0.
 */
using System;

namespace BRITEVEX.Machines.Slots.Components
{
	public class AnteBetShowLinesComponent: ShowLinesComponent
	{
		public int RealLineCount;

		public AnteBetShowLinesComponent(BetManager betManager): base(betManager)
		{
				
		}
		protected override int PrepareLineCount(int lines)
		{
			return Math.Min(lines, RealLineCount);
		}
	}
}
