/*
 * Builds item infos for the end of a round over every value index from 0 to values.Length - 1, not
 * only the user's choices, and dims each item the user did not select.
 */
using System;
using System.Linq;
using Core.Utils;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.MiniGames.Common.ItemInfoBuilder.Dtos;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.Common.ItemInfoBuilder.Implementation
{
	public class DefaultFinishItemInfoBuilder : DefaultItemInfoBuilderBase
	{
		public override ItemInfo[] Build(CommonResponse response)
		{
			if (!response.HasUserChoises() || !response.HasValues())
			{
				return Array<ItemInfo>.Empty;
			}

			var allIndexes = Enumerable.Range(0, response.values.Length).ToArray();
			// The last predicate is true for the selected id and for any index not in userChoices;
			// with choices [1,4] and selection 4, indexes 0, 2, 3 and 4 pass and 1 does not.
			return CollectItemInfos(allIndexes, response.values,
									id => id == response.userSelection,
									GetEndItemInfoState,
									id => id == response.userSelection || Array.FindIndex(response.userChoices, choice => choice == id) == -1);
		}

		/// <summary>
		/// Unselected items get Dim OR-ed onto the state from GetItemInfoState, while the selected
		/// item keeps that state alone; subclasses can override this.
		/// </summary>
		protected virtual ItemInfoState GetEndItemInfoState(int id, long amount, bool selected)
		{
			if (!selected)
			{
				return ItemInfoState.Dim | GetItemInfoState(id, amount);
			}
			else
			{
				return GetItemInfoState(id, amount);
			}
		}
	}
}
