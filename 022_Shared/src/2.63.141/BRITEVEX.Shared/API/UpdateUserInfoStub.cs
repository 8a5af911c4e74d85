/*
 * No-op update-user-info implementation: both methods ignore their arguments and return an already
 * completed task, so awaiting callers continue immediately.
 */
using System.Threading.Tasks;
using Core.Utils;

namespace BRITEVEX.Shared.API
{
    public class UpdateUserInfoStub : IUpdateUserInfoApi
    {
        public Task UpdateUserInfo(string first, string last, string city, string country, int friendsCount, bool isPageLiked, string email, int gender)
        {
            return TaskUtils.CompletedTask;
        }

        public Task UpdateMobileUserInfo(string supplierId, string vendorId)
        {
            return TaskUtils.CompletedTask;
        }
    }
}
