/*
 * Gives every vertical run of stacked-type symbols in a fake reel set a single random id from a
 * replacement source. The id is redrawn at the start of each run in each column. On the first
 * reel, id 22 is rejected and redrawn.
 */
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using System;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules;

namespace BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.FakeReels
{
	public class FortuneReelReplaceStackRule : AbstractRuleReplaceUseRandom
	{
		private int[] _replacingSource;

		public FortuneReelReplaceStackRule(int[] replacingSource, Random random) : base(random)
		{
			_replacingSource = replacingSource;
		}

		public override void Process(IFakeReelSet model, IRuleData data)
		{
			Replace(model);
		}

		protected void UpdateReplacingSource(int[] replacingSource)
		{
			_replacingSource = replacingSource;
		}

		private void Replace(IFakeReelSet model)
		{
			var currentIconId = GetRandomIdFromSource(_replacingSource);
			// Example column: stacked, stacked, plain, stacked gives two runs, so two ids are
			// drawn. Plain cells keep their ids.
			for (var i = 0; i < model.Count; i++)
			{
				var countStackedInColumn = 0;
				var column = model[i];
				for (var j = 0; j < column.Count; j++)
				{
					var iconInfo = column[j];
					if (iconInfo.HasType(SymbolTypes.Stacked))
					{
						if (countStackedInColumn == 0)
						{
							currentIconId = GetRandomIdFromSource(_replacingSource);
							while (i == 0 && currentIconId == 22)
							{
								currentIconId = GetRandomIdFromSource(_replacingSource);
							}
						}

						countStackedInColumn++;
						iconInfo.Id = currentIconId;
					}
					else
					{
						countStackedInColumn = 0;
					}
				}
			}
		}
	}
}
