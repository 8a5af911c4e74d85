/*
 * Flags enum; Both, 0x03, equals Static and Anim combined.
 */
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.IconModels
{
    [Flags]
    public enum ExternalIcons
    {
        Static = 0x01,
        Anim = 0x02,
        Both = 0x03
    }
}
