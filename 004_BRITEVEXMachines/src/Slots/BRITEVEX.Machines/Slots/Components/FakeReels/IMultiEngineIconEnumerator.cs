/*
 * A read-only list of icon enumerators, plus a method that attaches a multi-engine reel engine
 * component.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.DefaultReelsEngine;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels
{
    public interface IMultiEngineIconEnumerator
    {
        IReadOnlyList<IIconEnumerator> IconEnumerators { get; }

        void WithReelEngineComponent(MultiEngineReelEngineComponent reelEngineComponent);
    }
}
