/*
 * Exposes a single read-only Language string.
 */
namespace SM.MultiLanguage.API.Resolver
{
    public interface IIsoStandardLanguageResolver
    {
        string Language { get; }
    }
}
