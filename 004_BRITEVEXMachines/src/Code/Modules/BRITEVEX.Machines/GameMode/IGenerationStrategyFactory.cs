/*
 * Contract that initializes and applies a strategy to a SpinResponseBuilder, returning a builder.
 */
namespace BRITEVEX.Machines.GameMode
{
    public interface IGenerationStrategyFactory
    {
        void Initialize();
        SpinResponseBuilder ApplyStrategy(SpinResponseBuilder chain);
    }
}
