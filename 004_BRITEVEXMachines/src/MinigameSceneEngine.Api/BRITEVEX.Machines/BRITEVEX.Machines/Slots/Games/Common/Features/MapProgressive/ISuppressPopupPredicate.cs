/*
 * Decides from a spin response whether to suppress a popup.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.MapProgressive
{
    public interface ISuppressPopupPredicate
    {
        bool Evaluate(SpinResponseEx response);
    }
}
