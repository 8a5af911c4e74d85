/*
 * Single flag that tells whether the OneConnect feature is enabled.
 */
using SYDENOR.Common.Networking.OneConnect.Commands;
using BRITEVEX.Social.OneConnect.Model;

namespace BRITEVEX.Shared.OneConnect.Service
{
    public interface IOneConnectService 
    {
        bool IsFeatureEnabled { get; }
    }
}
