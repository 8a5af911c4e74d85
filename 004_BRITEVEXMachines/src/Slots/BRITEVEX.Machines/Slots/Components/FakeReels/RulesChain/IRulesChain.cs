/*
 * Collects handler units with Add and runs them with Process.
 */
namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain
{
    public interface IRulesChain<T>
    {
        void Add(ChainHandlerUnit<T> unit);

        void Process();
    }
}
