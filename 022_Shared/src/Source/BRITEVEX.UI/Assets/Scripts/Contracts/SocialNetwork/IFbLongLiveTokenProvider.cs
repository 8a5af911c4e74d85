using SYDENOR.Common.Model;
using SocialNetwork.Features;
using System.Threading.Tasks;

namespace BRITEVEX.Shared
{
    public interface IFbLongLiveTokenProvider
    {
        /// <summary>
        /// Gets fb long live token. Results should be stored in <see cref="ServerSession"/>.
        /// </summary>
        /// <param name="serverSession">current user session</param>
        /// <param name="socialNetwork">ongoing Sn session</param> 
        Task GetFbLongLiveToken(ServerSession serverSession, SocialNetworkUser socialNetwork);
    }
}
