/*
 * Base rule that pairs each fake reel with the view reel at the same index in the current spin
 * response and lets a subclass patch it. Process returns without changes when there is no
 * response. The response must hold at least as many view reels as the model has reels.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
	public abstract class ReplaceWithStackIfViewReelContainsStack : AbstractRulesChainHandler<IFakeReelSet>
	{
		public override void Process(IFakeReelSet model, IRuleData data)
		{
			PatchReels(model, data);
		}

		private void PatchReels(IFakeReelSet model, IRuleData data)
		{
			IReadOnlyList<IReadOnlyList<int>> viewReels = ParseViewReels(data);
			if(viewReels != null)
			{
				for (int reelIndex = 0; reelIndex < model.Count; reelIndex++)
				{
					PatchReel(model[reelIndex], viewReels[reelIndex], reelIndex);
				}
			}
		}

		protected abstract void PatchReel(IFakeReel reel, IReadOnlyList<int> viewReel, int reelIndex);

		/// <summary>
		/// Sets every position of the reel to the same id, making the whole reel one stack.
		/// </summary>
		protected void FillReel(IFakeReel reel, int symbolId)
		{
			for (int i = 0; i < reel.Count; i++)
			{
				reel[i].Id = symbolId;
			}
		}

		protected static IReadOnlyList<IReadOnlyList<int>> ParseViewReels(IRuleData data)
		{
			// A missing response becomes null through the "?." operator; a stored value of another
			// type makes the cast throw.
			return ((SpinResponseEx)data.GetDataValue("CurrentResponse"))?.ViewReels;
		}
	}
}
