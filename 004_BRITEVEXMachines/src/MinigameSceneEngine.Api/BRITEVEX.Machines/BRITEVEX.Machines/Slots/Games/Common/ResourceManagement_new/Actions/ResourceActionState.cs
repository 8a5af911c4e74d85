namespace BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions
{
    public enum ResourceActionState
    {
        None,
        ProcessingStarted,
        Run,
        HandlingResultStarted,
        Finished,
        // An action not yet started (ResourceReferenceActions' name for the first state).
        Created = None
    }
}
