/*
 * Feature container contract: Build consumes a spin response, CreateAnimationById returns an
 * interval action for a string id, and SetFeatureContext hands the container a feature context.
 */
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Type;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.BaseFeatureContainerElements.Core.Abstracts
{
    public interface IContainer
    {
        void Build(SpinResponseEx response);

        AbstractIntervalAction CreateAnimationById(string id);

        void SetFeatureContext(FeatureContext featureContext);
    }
}
