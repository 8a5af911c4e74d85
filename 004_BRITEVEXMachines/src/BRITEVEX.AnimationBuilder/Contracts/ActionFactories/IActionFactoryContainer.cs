namespace BRITEVEX.AnimationBuilder.Contracts.ActionFactories
{
    /// <summary>
    /// The action factories an animation built from data draws on (the machine's resource providers, reels and
    /// events), handed to a feature's action builder (IProgressiveBarFeatureActionBuilder.SetActionFactoryContainer).
    /// No file of the first commit asks it for a factory, so it declares none.
    /// </summary>
    public interface IActionFactoryContainer
    {
    }
}
