/*
 * Builds the fake reels as lists of SymbolInfo, but only when the rule data holds a SpinResponseEx
 * under "CurrentResponse" and the injected condition accepts that response. Each configured int
 * reel becomes an array of SymbolInfo with size 1 by 1 and the default type. In every other case
 * Build returns null.
 */
using System.Linq;
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Condition;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders
{
	public class FakeReelsBuilder : AbstractRuleParamsBuilder
	{
		private readonly ICondition _condition;

		private readonly int[][] _fakeReels;

		public FakeReelsBuilder(ICondition condition, int[][] fakeReels)
		{
			_condition = condition;
			_fakeReels = fakeReels;
		}

		public override object Build(IRuleData source)
		{
			List<SymbolInfo[]> fakeReels = null;
			if(source != null)
			{
				SpinResponseEx response = source.GetDataValue("CurrentResponse") as SpinResponseEx;
				// The condition is only evaluated once a response exists, so a missing or wrongly
				// typed response yields null without calling it.
				if (response != null && _condition.Execute(response))
				{
					fakeReels = new List<SymbolInfo[]>();
					// A new SymbolInfo array is made on each call, so callers may change the
					// result without touching the configured ids.
					foreach (int[] reel in _fakeReels)
					{
						fakeReels.Add(ConvertToSymbolInfos(reel));
					}
				}
			}
			return fakeReels;
		}

		private static SymbolInfo[] ConvertToSymbolInfos(int[] reel)
		{
			return reel.Select(CreateSymbolInfo).ToArray();
		}

		private static SymbolInfo CreateSymbolInfo(int id)
		{
			return new SymbolInfo(id, 1, 1, SymbolTypes.Default);
		}
	}
}
