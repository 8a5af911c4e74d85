/*
 * One reel's result as received: its position and icon id.
 */
using System;

namespace BRITEVEX.FeatureMachineCommon.Common.Service.Dto
{
    public class ReelResultDto
    {
        public Int32 position;
        public String iconId;
    }
}
