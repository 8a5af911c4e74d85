/*
 * Lists the selectable stages and loads a stage's dynamic config from a URL; the load can be
 * cancelled through the stop token, and the production config URL is exposed separately.
 */
namespace BRITEVEX.Arena.Init
{
    using System.Threading;
    using System.Threading.Tasks;

    using DynamicConfig;

    using SYDENOR.Common.UI;

    using BRITEVEX.Arena.Dev.UI;

    public interface IStageConfigurator
    {
        string ProdConfigUrl { get; }

        Task<SelectItemModel[]> GetStages();

        Task<IDynamicConfig> LoadStageDynamicConfig(string url, IViewContext viewContext, CancellationToken stopToken);
    }
}
