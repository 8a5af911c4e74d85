using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.Utils
{
    public static class BitMaskUtils
    {
        /// <summary>
        /// Prepare list of int indexes which have enabled bit
        /// </summary>
        public static IReadOnlyList<int> GetBitIndexListByIntMask(uint mask)
        {
            var result = new List<int>(0);
            var iter = 0;
            
            while (mask > 0)
            {
                if ((mask & 1) == 1)
                {
                    result.Add(iter);
                }
                mask >>= 1;
                iter ++;
            }

            return result;
        }


        /// <summary>
        /// Set specific bit for int
        /// </summary>
        public static uint SetMaskBit(uint mask, int index, bool value)
        {
            if (!value)
            {
                return (uint)(mask & (~(1 << index)));
            }
            
            return (uint)(mask | (1 << index));
        }

        
        /// <summary>
        /// Test if bit is enabled
        /// </summary>
        public static bool TestMaskBit(uint mask, int index)
        {
            return (mask & (1 << index)) != 0;
        }
    }
}
