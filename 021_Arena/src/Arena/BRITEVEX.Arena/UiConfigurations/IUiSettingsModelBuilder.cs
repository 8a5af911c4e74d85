/*
 * Converts a UI configuration DTO into the UiSettings model.
 */
namespace BRITEVEX.Arena.UiConfigurations
{
    using BRITEVEX.Arena.UiConfigurations.Settings;
    using BRITEVEX.Shared.API.Model.UiConfig;

    public interface IUiSettingsModelBuilder
    {
        UiSettings GetModelFromConfig(UiConfigurationDto configuration);
    }
}
