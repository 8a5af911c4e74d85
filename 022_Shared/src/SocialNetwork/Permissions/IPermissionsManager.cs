/*
 * Checks and requests permissions asynchronously, and reads the permissions already granted
 * synchronously. RequestPermissionsAsync takes any number of permissions and returns a set of
 * them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SocialNetwork.Permissions
{
    public interface IPermissionsManager
    {
        Task<bool> HasPermissionAsync(Permission permission);

        Task<ISet<Permission>> RequestPermissionsAsync(params Permission[] permissions);

        ISet<Permission> GetGrantedPermissions();
    }
}
