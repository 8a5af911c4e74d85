/*
 * Flags for reel modes; Regular | FreeSpin = 3 covers both.
 */
using System;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig
{
    [Flags]
    public enum ReelsModeType
    {
        None = 0,

        Regular = 1 << 0,

        FreeSpin = 1 << 1
    }
}
