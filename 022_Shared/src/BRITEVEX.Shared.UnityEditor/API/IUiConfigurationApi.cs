/*
 * Async contract that fetches a single UiConfigurationDto, taking no arguments.
 */
using BRITEVEX.Shared.API.Model.UiConfig;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.API
{
    public interface IUiConfigurationApi
    {
        Task<UiConfigurationDto> GetConfiguration();
    }
}
