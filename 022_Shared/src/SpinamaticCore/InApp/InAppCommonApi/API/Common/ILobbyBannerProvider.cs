/*
 * Reports asynchronously whether it can provide a banner for a message, and creates one.
 */
using System.Threading.Tasks;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.InApp.API.Common {
    public interface ILobbyBannerProvider {
        Task<bool> CanProvideBanner(UserMessageModel message);
        Task<ILobbyBanner> CreateBanner(UserMessageModel message);
    }
}
