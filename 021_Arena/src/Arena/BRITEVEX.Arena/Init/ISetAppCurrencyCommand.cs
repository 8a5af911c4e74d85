/*
 * Synchronous command that sets the application's currency when executed.
 */
namespace BRITEVEX.Arena.Init
{
    public interface ISetAppCurrencyCommand
    {
        void Execute();
    }
}
