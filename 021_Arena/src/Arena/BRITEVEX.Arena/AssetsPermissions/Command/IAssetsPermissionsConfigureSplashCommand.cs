/*
 * Single asynchronous step that configures the splash screen for asset download permissions.
 */
namespace BRITEVEX.Arena.AssetsPermissions.Command
{
    using System.Threading.Tasks;

    public interface IAssetsPermissionsConfigureSplashCommand
    {
        Task Execute();
    }
}
