/*
 * Builds items for a restored bonus from the response's restore choice and value arrays. It
 * returns an empty array when the response has no additional values. Every item is marked
 * unselected and Win whatever its amount, and no choice is filtered out.
 */
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.MiniGames.Common.ItemInfoBuilder.Dtos;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.Common.ItemInfoBuilder.Implementation
{
    public class DefaultRestoreItemInfoBuilder : DefaultItemInfoBuilderBase
    {
        public override ItemInfo[] Build(CommonResponse response)
        {
            if (!response.HasAdditionalValues())
                return Core.Utils.Array<ItemInfo>.Empty;

            int[] userChoices = response.GetAdditionalValuesOrEmpty<int>("RESTORE_CHOISES");
            long[] values = response.GetAdditionalValuesOrEmpty<long>("RESTORE_VALUES");

            return CollectItemInfos(userChoices, values, id => false, (id, value, selected) => ItemInfoState.Win);
        }
    }
}
