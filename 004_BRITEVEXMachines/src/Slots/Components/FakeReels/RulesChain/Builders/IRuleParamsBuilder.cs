namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders
{
    /// <summary>
    /// Builds one named parameter of a rule from the rule data the chain passes on.
    /// </summary>
    public interface IRuleParamsBuilder
    {
        object Build(Dto.IRuleData source);
    }
}
