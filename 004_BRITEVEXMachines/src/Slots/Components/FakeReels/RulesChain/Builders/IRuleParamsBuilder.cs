/*
 * Contract that turns rule data into a parameters object, typed only as object.
 */
namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders
{
    public interface IRuleParamsBuilder
    {
        object Build(Dto.IRuleData source);
    }
}
