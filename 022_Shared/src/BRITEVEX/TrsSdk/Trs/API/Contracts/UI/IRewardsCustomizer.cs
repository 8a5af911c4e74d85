/*
 * Declares two overloads that customize a ControlNode, one driven by a LoyaltyStatus and one by a
 * state string.
 */
using BRITEVEX.Trs.API.Model.Loyalty;
using Evtero.Scene.V3;

namespace BRITEVEX.Trs.API.Contracts.UI
{
    public interface IRewardsCustomizer
    {
        void Customize(ControlNode node, LoyaltyStatus loyaltyStatus);
	    void Customize(ControlNode node, string state);
    }
}
