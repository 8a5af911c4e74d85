/*
 * A reel as received: the list of its icon entries.
 */
using System.Collections.Generic;

namespace BRITEVEX.FeatureMachineCommon.Common.Service.Dto
{
    public class ReelStateDto
    {
        public List<IconDto> icons;
    }
}
