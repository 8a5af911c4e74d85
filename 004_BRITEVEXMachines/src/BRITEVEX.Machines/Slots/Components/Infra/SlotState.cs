/*
 * Flag values for slot modes. Each nonzero value is a distinct bit, so values can be combined.
 */
using System;

namespace BRITEVEX.Machines.Slots.Components.Infra
{
    [Flags]
    public enum SlotState
    {
        Unknown = 0,
        Regular = 1,
        RegularFreespins = 2,
        GiftFreespins = 4,
        RegularRespin = 8,
        FreespinRespin = 16
    }
}
