/*
 * Returns the array of UI filters to apply to config items.
 */
namespace BRITEVEX.Arena.UiConfigurations.Filters
{
    public interface IUiFilterFactory
    {
        IUiFilter[] GetFilters();
    }
}
