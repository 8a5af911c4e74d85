/*
 * User counters as received: spins and multi-spin count.
 */
using System;

namespace BRITEVEX.FeatureMachineCommon.Common.Service.Dto
{
    public class UserDto
    {
        public Int32 spins;
        public Int32 multiSpinCount;
    }
}
