/*
 * Turns a loyalty status into a state string with ToState and posts it as a state machine event on
 * the node; the string overload posts a given state directly.
 */
using Evtero.Scene.V3;
using BRITEVEX.Trs.API.Contracts.UI;
using BRITEVEX.Trs.API.Model.Loyalty;
using static Evtero.Ext.NodeExtensions;

namespace BRITEVEX.Shared.TotalRewardsSocial.UI
{
    public class RewardsCustomizer : IRewardsCustomizer
    {
        public void Customize(ControlNode node, LoyaltyStatus loyaltyStatus)
        {
            Customize(node, loyaltyStatus.ToState());
        }

        public void Customize(ControlNode node, string state)
        {
            node.PostStateMachineEvent(state);
        }
    }
}
