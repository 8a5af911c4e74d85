/*
 * Pairs a result type with a free-spin count; Default is one shared instance typed None.
 */
using System;

namespace BRITEVEX.Arena.Arena
{
    public class InAppResult
    {
        public InAppResultType Type;
        public int FreeSpinsAmount;

        public static readonly InAppResult Default = new InAppResult
        {
            Type = InAppResultType.None
        };
    }
}
