/*
 * Provides UI configuration DTOs, either fetched remotely and asynchronously or read synchronously
 * from the embedded copy.
 */
namespace BRITEVEX.Arena.UiConfigurations
{
    using System.Threading.Tasks;

    using BRITEVEX.Shared.API.Model.UiConfig;

    public interface IUiConfigLoader
    {
        Task<UiConfigurationDto> GetRemoteConfiguration();

        UiConfigurationDto GetEmbededConfig();
    }
}
