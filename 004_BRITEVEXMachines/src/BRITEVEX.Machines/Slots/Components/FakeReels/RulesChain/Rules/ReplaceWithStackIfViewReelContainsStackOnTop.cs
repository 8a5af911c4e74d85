/*
 * Fills the whole fake reel with the view reel's top icon when its first two icons match, as with
 * [6, 6, 1] giving all 6. In any other case the reel is left unchanged.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
	public class ReplaceWithStackIfViewReelContainsStackOnTop : ReplaceWithStackIfViewReelContainsStack
	{
		protected override void PatchReel(IFakeReel reel, IReadOnlyList<int> viewReel, int reelIndex)
		{
			if (ViewReelContainsStackOnTop(viewReel))
			{
				FillReel(reel, viewReel[0]);
			}
		}

		private bool ViewReelContainsStackOnTop(IReadOnlyList<int> viewReel)
		{
			return viewReel[0] == viewReel[1];
		}
	}
}
