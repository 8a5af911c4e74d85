/*
 * Event ids for opening the time machine and showing its reward popup, as used by
 * TimeMachineComponent.
 */
namespace BRITEVEX.Machines.Slots.Components.TimeMachine {
    public class TimeMachineConstants {
        public const string ShowRewardedPopupEventId = "ShowRewardedPopup";
        public const string OpenTimeMachine = "OpenTimeMachine";
    }
}
