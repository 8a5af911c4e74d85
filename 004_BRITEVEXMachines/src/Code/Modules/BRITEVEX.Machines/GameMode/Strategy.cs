using System;

namespace BRITEVEX.Machines.GameMode
{
    public delegate SpinResponseBuilder Strategy(SpinResponseBuilder builder, Random rnd, ISlotConfig rules);
}
