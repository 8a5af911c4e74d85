/*
 * Contract for a command that applies an update to a given list of game features.
 */
using System.Collections.Generic;

namespace SM.Segmentation.API.Commands
{
    public interface IUpdateSpecificFeaturesCommand
    {
        void Execute(List<GameFeature> features);
    }
}
