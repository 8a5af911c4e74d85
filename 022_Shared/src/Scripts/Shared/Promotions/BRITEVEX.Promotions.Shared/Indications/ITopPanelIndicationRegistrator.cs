/*
 * Accepts indication selectors for registration, one per call.
 */
namespace BRITEVEX.Promotions.Indications
{
    public interface ITopPanelIndicationRegistrator
    {
        void Register(ITopPanelIndicationSelector selector);
    }
}
