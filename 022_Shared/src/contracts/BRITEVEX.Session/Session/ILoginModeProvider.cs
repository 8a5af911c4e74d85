/*
 * Gives read-only access to the current login mode.
 */
namespace BRITEVEX.Contracts.Session
{
    public interface ILoginModeProvider
    {
        LoginMode Current { get; }
    }
}
