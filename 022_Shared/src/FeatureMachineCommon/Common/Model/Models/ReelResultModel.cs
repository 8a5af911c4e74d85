/*
 * One reel's outcome: a position in that reel's icon list and the icon id there.
 */
using System;

namespace BRITEVEX.FeatureMachineCommon.Common.Model.Models
{
    public class ReelResultModel
    {
        public readonly Int32 Position;
        public readonly String IconId;

        public ReelResultModel(Int32 position, String iconId)
        {
            Position = position;
            IconId = iconId;
        }
    }
}
