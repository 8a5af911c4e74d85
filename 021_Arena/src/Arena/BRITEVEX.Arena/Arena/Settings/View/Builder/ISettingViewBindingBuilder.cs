/*
 * Produces the data-view binding used by a settings view.
 */
namespace BRITEVEX.Arena.Arena.Settings.View.Builder
{
    using SYDENOR.Common.UI.ModelView;

    public interface ISettingViewBindingBuilder
    {
        DataViewBindingEx CreateBinding();
    }
}
