using System.Threading.Tasks;

namespace BRITEVEX.Shared.API
{
    public interface IUpdateUserInfoApi
    {
        Task UpdateUserInfo(
            string first,
            string last,
            string city,
            string country,
            int friendsCount,
            bool isPageLiked,
            string email,
            int gender);

        /// <summary>
        /// API for mobile clients
        /// </summary>
        /// <param name="supplierId">supplier id for registration in AppsFlyer</param>
        /// <param name="vendorId">google advertising id for registration in AppsFlyer</param>
        /// <returns>Signals itself completed</returns>
        Task UpdateMobileUserInfo(
            string supplierId,
            string vendorId);

    }
}
