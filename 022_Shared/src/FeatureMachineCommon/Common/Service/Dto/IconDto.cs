/*
 * An icon entry on a reel; only its id is read.
 */
using System;

namespace BRITEVEX.FeatureMachineCommon.Common.Service.Dto
{
    public class IconDto
    {
        public String id;
    }
}
