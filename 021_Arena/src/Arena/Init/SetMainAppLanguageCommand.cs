/*
 * Sets the AppResources culture from the main language in the global app params, so later resource
 * lookups use that language.
 */
using XLog;
using BRITEVEX.TextResources;
using System.Globalization;
using BRITEVEX.Contracts.Settings;

namespace BRITEVEX.Arena.Init
{
    public class SetMainAppLanguageCommand : ISetMainAppLanguageCommand
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(SetMainAppLanguageCommand));
        private readonly IGlobalAppParams _globalAppParams;

        public SetMainAppLanguageCommand(IGlobalAppParams globalAppParams)
        {
            _globalAppParams = globalAppParams;
        }

        public void Execute()
        {
            var lang = _globalAppParams.MainLanguage;
            Log.Info($"Set language '{lang}' as main app language.");
            // CultureInfo throws for a null or unknown culture name, so a bad MainLanguage fails
            // here.
            AppResources.Culture = new CultureInfo(lang);
        }
    }
}
