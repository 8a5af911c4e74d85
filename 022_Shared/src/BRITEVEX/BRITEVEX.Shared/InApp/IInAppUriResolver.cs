/*
 * Checks whether a URI string is supported and resolves it to another string.
 */
namespace BRITEVEX.Shared.InApp
{
    public interface IInAppUriResolver
    {
        bool IsSupported(string uri);
        string Resolve(string uri);
    }
}
