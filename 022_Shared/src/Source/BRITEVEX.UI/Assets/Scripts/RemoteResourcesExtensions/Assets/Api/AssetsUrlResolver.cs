using SYDENOR.Common.Controllers.Infra;
using System.Threading.Tasks;

namespace BRITEVEX.RemoteResourcesExtensions.Contracts
{
    public interface IAssetsUrlResolver
    {
        string ResolveAssets(string resourceFile);

        string ResolveAssetsMap(string resourceFile);

        string ResolveGameAssets(string resourceFile);

        /// <summary>
        /// Resource by version with default locale applied
        /// </summary>
        string ResolveResourceV3(int resourceId, string resourceVersion);

        /// <summary>
        /// Resource by version with custom locale applied. Fallback to default locale
        /// </summary>
        string ResolveResourceV3(int resourceId, string resourceVersion, string locale);

        /// <summary>
        /// Resource by path with default locale applied
        /// </summary>
        string ResolveResource(string resourceFile);

        /// <summary>
        /// Icon by GameId
        /// </summary>
        string ResolveIcon(int gameId);

        /// <summary>
        /// Machine unlock background image by GameId
        /// </summary>
        string ResolveMachineUnlockBackground(int gameId);
    }

    public interface IGameResourceModel
    {
        int ResourceId { get; }

        int GameId { get; }

        string ResourceVersion { get; }

        string ResourceFile { get; }

        bool IsV3 { get; }
    }

    public interface IResourcesOnDemandLoaderCommand
    {
        Task<bool> Execute(ControllerBase controller, string tag);
    }
}
