/*
 * Async collectibles calls. They fetch banner info by arrays of long ids, gift card ids to a
 * receiver, mark the tutorial as shown, and get album rewards and user state by album id, package
 * info by string ids, and ace card machine ids.
 */
using System.Threading.Tasks;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.SlotoCards.API.Model.Dto;

namespace BRITEVEX.SlotoCards.API.API
{
    public interface ICollectiblesApi
    {
        Task<PaymentBannerDto> GetPaymentBannersInfo(long[] ids);
        Task<PersonalOfferBannerDto> GetPersonalOfferBannersInfo(long[] ids);
        Task<PersonalOfferBannerDto> GetPersonalOfferV2BannersInfo(long[] ids);

        Task GiftCard(string receiver, int[] cardIds);

        Task CollectiblesTutorialShown();

        Task<AlbumRewardDto> GetAlbumRewards(int albumId);

        Task<UserAlbumInfoDto> GetUserAlbumState(int albumId);

        Task<AllPackagesInfoDto> GetPackagesInfo(string[] packageIds);
        
        Task<long[]> GetAceCardMachinesInfo();
    }
}
