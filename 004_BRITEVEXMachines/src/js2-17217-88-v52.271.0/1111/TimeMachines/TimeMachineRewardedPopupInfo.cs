/*
 * Popup info carrying the rewarded amount; TimeMachineComponent creates it only for rewards
 * greater than zero.
 */
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;

namespace BRITEVEX.Machines.Slots.Components.TimeMachine
{
    public class TimeMachineRewardedPopupInfo : IShowPopupEventInfo
    {
        public TimeMachineRewardedPopupInfo(double amount)
        {
            Amount = amount;
        }
        
        public double Amount { get; }
    }
}
