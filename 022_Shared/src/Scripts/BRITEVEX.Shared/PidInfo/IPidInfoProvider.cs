/*
 * Returns a PidInfo object through GetPidInfo.
 */
namespace BRITEVEX.Shared.PidInfo
{
    public interface IPidInfoProvider
    {
        PidInfo GetPidInfo();
    }
}
