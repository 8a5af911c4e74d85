/*
 * Reports the app's main language, read once in the constructor; later changes to the global
 * params are not reflected.
 */
using SM.MultiLanguage.API.Resolver;
using BRITEVEX.Contracts.Settings;

namespace BRITEVEX.Shared.Language
{
    public class IsoStandardLanguageResolver : IIsoStandardLanguageResolver
    {
        public IsoStandardLanguageResolver(IGlobalAppParams globalAppParams)
        {
            Language = globalAppParams.MainLanguage;
        }

        public string Language { get; }
    }
}
