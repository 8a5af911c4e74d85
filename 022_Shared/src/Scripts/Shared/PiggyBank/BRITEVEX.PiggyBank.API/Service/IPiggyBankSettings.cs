/*
 * Read-only piggy settings: unlock, segment and cap flags, plus a long unlock level.
 */
namespace BRITEVEX.PiggyBank.API.Service
{
    public interface IPiggyBankSettings
    {
        bool IsPiggyUnlocked { get; }
        bool IsPiggyEnabledBySegment { get; }
        bool IsPiggyBankCapEnabled { get; }
        long PiggyUnlockLevel { get; }
    }
}
