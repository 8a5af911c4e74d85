/*
 * Tracks an HmbState, raises an event carrying two states on each update, and shows tooltips.
 */
using System;

namespace BRITEVEX.Machines.Bind
{
    public interface IHmbTracker
    {
        event Action<HmbState, HmbState> HmbStateUpdated;

        bool IsHmbEnabled { get; }

        void ShowToolTipStart();

        void ShowToolTipComplete();

        HmbState StateHmb { get; }
    }
}
