/*
 * Filters an array of UI config items into a resulting array.
 */
namespace BRITEVEX.Arena.UiConfigurations.Filters
{
    using BRITEVEX.Shared.API.Model.UiConfig;

    public interface IUiFilter
    {
        Item[] FilterIcons(Item[] items);
    }
}
