using System.Collections.Generic;

namespace SM.Segmentation.API.Commands
{
    /// <summary>
    /// Asks the server again for the given features only and updates the user's feature set with its answer
    /// (RefreshSegmentsUserAction: an in-app message that refreshes the in-app feature).
    /// </summary>
    public interface IUpdateSpecificFeaturesCommand
    {
        void Execute(List<GameFeature> features);
    }
}
