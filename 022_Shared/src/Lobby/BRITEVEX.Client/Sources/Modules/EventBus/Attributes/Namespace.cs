namespace BRITEVEX.EventBusExtensions.Attributes
{
    // Imported by BRITEVEX.Machines.Slots.Components.HigherMaxBet.HmbPriorityController, which uses no type of it.
}
