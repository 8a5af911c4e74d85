namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Builders
{
    // An action builder that also adds the actions of a spin's features (CompositeActionBuilder joins the two).
    public interface ICompositeActionBuilder : IActionBuilder, IFeatureActionBuilder
    {
    }
}
