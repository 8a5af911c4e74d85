/*
 * A feature with an identifier and a status. It receives each spin response, can be run, and
 * exposes TrySkip.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Type;

namespace BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Contracts
{
    public interface IFeature
    {
        FeatureIdentifier Identifier { get; }
        FeatureStatus Status { get; }
    
        void OnSpinResponse(SpinResponseEx spinResponse);
        void Run();
        void TrySkip();
    }
}
