/*
 * Contract for a source that supplies the next Strategy delegate to run.
 */
namespace BRITEVEX.Machines.GameMode
{
    public interface IStrategySelector
    {
        Strategy GetNextStrategy();
    }
}
