/*
 * Bit flags for an item info state; each member is one bit, so Dim | Win gives 3.
 */
using System;

namespace BRITEVEX.Machines.MiniGames.Common.ItemInfoBuilder.Dtos
{
    [Flags]
    public enum ItemInfoState
    {
        None = 0,
        Dim = 1 << 0,
        Win = 1 << 1,
        Lose = 1 << 2,
    }
}
