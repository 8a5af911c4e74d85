/*
 * Satisfies IFbLongLiveTokenProvider by returning an already completed task, ignoring both the
 * server session and the social network user.
 */
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.Model;
using SocialNetwork.Features;

namespace BRITEVEX.Shared.FbLongLiveToken
{
    public class FbLongLiveTokenProviderStub : IFbLongLiveTokenProvider
    {
        public Task GetFbLongLiveToken(ServerSession serverSession, SocialNetworkUser socialNetwork)
        {
            return TaskUtils.CompletedTask;
        }
    }
}
