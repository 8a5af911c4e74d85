/*
 * Defines an app store: its name and opening its rating and update pages.
 */
namespace SYDENOR.Common.Env
{
    public interface IApplicationMarketplace
    {
        string Name { get; }

        void OpenRatePage();

        void OpenUpdatePage();
    }
}
