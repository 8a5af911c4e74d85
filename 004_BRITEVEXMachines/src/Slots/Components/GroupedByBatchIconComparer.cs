/*
 * Sorts icons by the group their Id was listed in. The group at position k gives rank k + 1, and
 * Ids in no group keep rank 0, so they sort first.
 */
using System;
using System.Collections.Generic;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine
{
    class GroupedByBatchIconComparer : IComparer<IconsInfo>
    {
        private readonly int[] _groupArray = new int[20];

        public GroupedByBatchIconComparer(params int[][] groups)
        {
            for (int index = 0; index < groups.Length; index++)
            {
                var group = groups[index];

                for (int i = 0; i < group.Length; i++)
                {
                    var indexNumber = group[i];

                    if (indexNumber >= _groupArray.Length)
                    {
                        Array.Resize(ref _groupArray, _groupArray.Length*2);
                    }

                    // With groups {4, 7} and {2}, Ids 4 and 7 get rank 1 and Id 2 gets rank 2; an
                    // Id listed twice takes the later group's rank.
                    _groupArray[indexNumber] = index + 1;
                }
            }
        }

        public int Compare(IconsInfo x, IconsInfo y)
        {
            return _groupArray[x.Id].CompareTo(_groupArray[y.Id]);
        }
    }
}
