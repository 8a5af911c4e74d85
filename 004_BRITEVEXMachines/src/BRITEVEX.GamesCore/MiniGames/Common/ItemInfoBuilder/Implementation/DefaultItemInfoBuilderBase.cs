/*
 * Base for builders that turn a response into an ItemInfo array. Subclasses implement Build and
 * can feed parallel choice and value arrays to CollectItemInfos. The callbacks they pass decide
 * selection, state and an optional filter. GetItemInfoState offers a ready state rule based on the
 * amount alone.
 */
using System;
using System.Collections.Generic;
using Evtero.Ext;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.MiniGames.Common.ItemInfoBuilder.Contracts;
using BRITEVEX.Machines.MiniGames.Common.ItemInfoBuilder.Dtos;

namespace BRITEVEX.Machines.MiniGames.Common.ItemInfoBuilder.Implementation
{
    public abstract class DefaultItemInfoBuilderBase : IItemInfoBuilder
    {
        public abstract ItemInfo[] Build(CommonResponse response);

        /// <summary>
        /// Walks userChoices in order and pairs each choice with the value at the same index, so
        /// values must be at least as long as userChoices or indexing throws. A null
        /// conditionSource keeps every choice; otherwise choices it rejects are skipped. Example:
        /// choices [4, 7], values [0, 30] and condition id &gt; 5 give one item, id 7 with amount
        /// 30.
        /// </summary>
        protected ItemInfo[] CollectItemInfos(int[] userChoices, long[] values, Func<int, bool> selectedSource, Func<int, long, bool, ItemInfoState> itemInfoStateSource, Func<int, bool> conditionSource = null)
        {
            List<ItemInfo> result = new List<ItemInfo>();

            for (int index = 0; index < userChoices.Length; index++)
            {
                int choiceId = userChoices[index];

                if (conditionSource == null || conditionSource.Invoke(choiceId))
                {
                    long amount = values[index];
                    bool selected = selectedSource.Invoke(choiceId);
                    ItemInfoState itemInfoState = itemInfoStateSource.Invoke(choiceId, amount, selected);
                    ItemInfo itemInfo = CreateItemInfo(choiceId, itemInfoState, amount, selected);

                    result.Add(itemInfo);
                }
            }

            return result.ToArrayOrSelf();
        }

        protected ItemInfo CreateItemInfo(int id, ItemInfoState itemInfoState, long amount, bool selected)
        {
            return new ItemInfo(id, itemInfoState, amount, selected);
        }

        protected ItemInfoState GetItemInfoState(int id, long amount)
        {
            // The id is ignored: an amount of 0 or less, such as -5, gives Lose, while 30 gives
            // Win.
            return amount <= 0 ? ItemInfoState.Lose : ItemInfoState.Win;
        }
    }
}
