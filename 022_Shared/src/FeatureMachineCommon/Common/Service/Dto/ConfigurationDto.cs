/*
 * Machine configuration as received: the reel icon lists and the multi-spin limit.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.FeatureMachineCommon.Common.Service.Dto
{
    public class ConfigurationDto
    {
        public List<ReelStateDto> reels;
        public Int32 multiSpinLimit;
    }
}
