/*
 * Enum of account kinds with explicit, non-contiguous values 2, 5 and 8.
 */
namespace BRITEVEX.Shared.API
{
    public enum AccountType
    {
        Facebook = 2,
        Standalone = 5,
        OneConnect = 8,
    }
}
