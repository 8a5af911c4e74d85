/*
 * Shape of each BLAST_ICON_FEATURE trigger value. Only the first position is used for matching.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BlastIconFeature
{
	public class BlastIconFeatureInfo
	{
		public List<int> Positions { get; set; }
        public double WinAmount { get; set; }
	}
}
