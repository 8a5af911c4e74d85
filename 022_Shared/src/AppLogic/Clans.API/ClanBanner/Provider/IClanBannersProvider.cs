/*
 * Supplies clan banner presenters asynchronously for a clan id, cancellable by a token, and raises
 * BannersUpdated so holders can ask again; it is disposable.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Clans.API.ClanBanner.Presenter;

namespace BRITEVEX.Clans.API.ClanBanner.Provider
{
    public interface IClanBannersProvider : IDisposable
    {
        event Action BannersUpdated;
        
        Task<IClanBannerPresenter[]> GetBanners(string clanId, CancellationToken stopToken);
    }
}
