using System.Collections.Generic;
using System.Threading.Tasks;

namespace SocialNetwork.Permissions
{
    public interface IPermissionsManager
    {
        Task<bool> HasPermissionAsync(Permission permission);

        /// <summary>Asks the user for the permissions; answers the permissions granted after the request.</summary>
        Task<ISet<Permission>> RequestPermissionsAsync(params Permission[] permissions);

        ISet<Permission> GetGrantedPermissions();
    }
}
