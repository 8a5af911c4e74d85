/*
 * An IPidInfoProvider that returns the shared PidInfo.Empty instance on every call.
 */
namespace BRITEVEX.Shared.PidInfo
{
    public class PidInfoProviderStub : IPidInfoProvider
    {
        public PidInfo GetPidInfo()
        {
            return PidInfo.Empty;
        }
    }
}
