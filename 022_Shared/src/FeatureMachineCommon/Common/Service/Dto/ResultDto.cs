/*
 * A spin's outcome as received: the per-reel results and the prizes.
 */
using System.Collections.Generic;

namespace BRITEVEX.FeatureMachineCommon.Common.Service.Dto
{
    public class ResultDto
    {
        public List<ReelResultDto> reelResults;
        public List<PrizeDto> prizes;
    }
}
