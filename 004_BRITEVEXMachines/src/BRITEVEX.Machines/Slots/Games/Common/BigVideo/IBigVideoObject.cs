/*
 * Full video object with an int Duration. It starts and stops with BigVideoParameters, returns a
 * prepare interval action for given parameters, and must be disposed.
 */
using Evtero.Actions.Interval;
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.BigVideo
{
    public interface IBigVideoObject : IDisposable
    {
        int Duration { get; }

        void Start(BigVideoParameters parameters);
        void Stop(BigVideoParameters parameters);

        AbstractIntervalAction GetPrepareAction(BigVideoParameters parameters);
    }
}
