/*
 * Supplies current HttpSettings; both handler types here read them on demand.
 */
namespace Core.Http
{
    public interface IHttpSettingsProvider
    {
        HttpSettings GetHttpSettings();
    }
}
