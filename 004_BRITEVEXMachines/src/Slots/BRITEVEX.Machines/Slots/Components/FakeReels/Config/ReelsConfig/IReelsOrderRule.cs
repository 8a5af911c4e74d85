/*
 * Applies an order rule to a nested int list and returns the result.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig
{
    public interface IReelsOrderRule
    {
        List<List<int>> Apply(List<List<int>> source);
    }
}
