/*
 * Declares a contract for a parameterless command run through Execute.
 */
namespace BRITEVEX.Arena.Init
{
    public interface ISetMainAppLanguageCommand
    {
        void Execute();
    }
}
