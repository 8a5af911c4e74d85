/*
 * Try-pattern contract that returns whether a DeeplinkBase could be built from a URL string.
 */
namespace BRITEVEX.Shared.Deeplinking
{
    public interface IDeeplinkBuilder
    {
        bool TryGetDeeplinkModel(string url, out DeeplinkBase deeplink);
    }
}
