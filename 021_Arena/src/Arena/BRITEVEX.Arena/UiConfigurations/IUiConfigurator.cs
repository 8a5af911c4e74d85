/*
 * Asynchronously produces the resolved UI settings data.
 */
namespace BRITEVEX.Arena.UiConfigurations
{
    using System.Threading.Tasks;
    
    public interface IUiConfigurator
    {
        Task<UiSettingsData> GetConfiguration();
    }
}
