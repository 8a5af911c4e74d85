/*
 * Sets up icons for this game. Random filler symbols are drawn from 8 to 11, and reels are
 * prepared without the base shift. When free spins start, every icon on FreeSpinReels equal to the
 * free-spin wild id minus 8 is replaced by that wild before the reels go to the icon enumerator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game326
{
	internal class PagodaBeautiesIconEnumeratorComponent : GameConfigIconEnumeratorComponent
	{
	    private const int WildIconShift = 8; 
		private readonly PagodaBeautiesScatterComponent _scatterComponent;

		#region Constructors
		public PagodaBeautiesIconEnumeratorComponent(PagodaBeautiesScatterComponent scatterComponent)
		{
			_scatterComponent = scatterComponent;
		}
		#endregion

		#region Methods
		protected override void OnStartFreeSpins(SpinResponseEx response)
		{
			int wildId = _scatterComponent.FreeSpinWildId;
			// For example, a wild id of 10 replaces every icon 2 on the free-spin reels.
			int iconToReplace = wildId - WildIconShift;
			var freeSpinReels = FreeSpinReels
				.Select(reel => reel.Select(icon => icon == iconToReplace ? wildId : icon).ToList())
				.ToList();
         
		    GameEnvironment.IconEnumerator.SetSpinedReels(freeSpinReels);         
		}

		protected override IIconEnumerator CreateIconEnumerator()
		{
		    Random random = new Random();
		    // Random.Next's upper bound is exclusive, so the generator yields 8, 9, 10 or 11. The
		    // lambda ignores its argument.
		    return new SymbolEnumerator(Params.SlotColumns, Params.SlotRows, Params.Symbols, _ => random.Next(WildIconShift, 12));
		}

		protected override List<List<int>> PrepareReels(int[][] reels, bool applyShift = true)
		{
			// False is always passed, whatever applyShift the caller gives.
			return base.PrepareReels(reels, false);
		}
		#endregion
	}
}
