/*
 * Declares a parameterless command that opens responsible gaming.
 */
namespace BRITEVEX.Arena.Arena.Commands
{
    public interface IOpenResponsibleGamingCommand
    {
        void Execute();
    }
}
