/*
 * Empty interface that declares no members; implementers are marked by the type alone.
 */
namespace BRITEVEX.AnimationBuilder.Contracts.ActionFactories
{
    public interface IActionFactoryContainer
    {
    }
}
