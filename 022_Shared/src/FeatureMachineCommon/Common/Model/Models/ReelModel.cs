using System.Collections.Generic;

namespace BRITEVEX.FeatureMachineCommon.Common.Model.Models
{
    /// <summary>
    /// Immutable model describing the state of reel.
    /// </summary>
    public class ReelModel
    {
        public readonly IReadOnlyList<string> Icons;

        public ReelModel(IReadOnlyList<string> icons)
        {
            Icons = icons;
        }
    }
}
