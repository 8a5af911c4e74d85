/*
 * Current feature bet with a change event carrying a double. IFeatureBetByRange adds a lookup of
 * the feature bet for a bet range id.
 */
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.FeatureBet.Contracts
{
    public interface IFeatureBet
    {
        double CurrentFeatureBet { get; }

        event Action<double> FeatureBetChanged;
    }

    public interface IFeatureBetByRange : IFeatureBet
    {
        double GetFeatureBetByRangeId(int betRangeId);
    }
}
