/*
 * Rule run modes: Init, Spin or Response, one at a time.
 */
namespace BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig
{
    public enum RulesModeType
    {
        Init,
        Spin,
        Response
    }
}
