/*
 * Builds item infos for a click response by passing the user's choices as ids and the values to
 * CollectItemInfos. The id equal to userSelection is marked selected, and every item gets the Win
 * state. It returns an empty array when choices or values are missing.
 */
using System;
using Core.Utils;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.MiniGames.Common.ItemInfoBuilder.Dtos;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.Common.ItemInfoBuilder.Implementation
{
	public class DefaultClickItemInfoBuilder : DefaultItemInfoBuilderBase
	{
		public override ItemInfo[] Build(CommonResponse response)
		{
			if (!response.HasUserChoises() || !response.HasValues())
			{
				return Array<ItemInfo>.Empty;
			}

			return CollectItemInfos(response.userChoices, response.values,
									id => id == response.userSelection,
									(id, value, selected) => ItemInfoState.Win);
		}
	}
}
