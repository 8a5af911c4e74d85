namespace MinigameEngine.Infrastructure.Enums
{
    /// <summary>Where a component's buttons come from: already in the scene, or built from a source scene (Dynamic).</summary>
    public enum BehaviourType
    {
        None,
        Dynamic
    }
}
