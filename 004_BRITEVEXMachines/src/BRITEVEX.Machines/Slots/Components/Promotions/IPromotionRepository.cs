/*
 * Promotion data store. Initialize seeds it from the start-game response, SetResponse refreshes it
 * from spin responses, and PromoEnabled exposes the on/off flag.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Promotions
{
    public interface IPromotionRepository
    {
        bool PromoEnabled { get; }

        void Initialize(StartGameResponseEx response);
        void SetResponse(SpinResponseEx response);
    }
}
