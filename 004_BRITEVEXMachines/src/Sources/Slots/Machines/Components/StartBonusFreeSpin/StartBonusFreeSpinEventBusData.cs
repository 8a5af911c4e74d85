/*
 * Topic and event names StartBonusFreeSpinComponent uses to register its bonus free-spin request
 * handler.
 */
namespace BRITEVEX.Machines.Slots.Components.StartBonusFreeSpin
{
    public class StartBonusFreeSpinEventBusData
    {
        public const string BonusFreeSpinTopic = "Sm.BonusFreeSpin";

        public const string StartBonusFreeSpinEvent = "StartBonusFreeSpin";
    }
}
