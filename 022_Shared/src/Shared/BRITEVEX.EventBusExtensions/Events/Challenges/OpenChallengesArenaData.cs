/*
 * Bundles a parent controller and an open-source value into one object whose fields cannot be
 * reassigned.
 */
using System.Diagnostics.CodeAnalysis;

using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Contracts.Features;

namespace BRITEVEX.EventBusExtensions.Events.Challenges
{
    [SuppressMessage("ReSharper", "ConvertToAutoProperty")]
    public class OpenChallengesArenaData
    {
        public readonly ControllerBase ParentController;
        public readonly FeatureOpenSourceType OpenSource;

        public OpenChallengesArenaData(ControllerBase parentController, FeatureOpenSourceType openSource)
        {
            ParentController = parentController;
            OpenSource = openSource;
        }
    }
}
