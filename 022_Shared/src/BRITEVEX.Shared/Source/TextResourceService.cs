/*
 * Loads the embedded translations.json through ResourceFactory, deserializes it into a key-to-text
 * dictionary, logs the load time and installs the result on the shared Translator. That Translator
 * then becomes AppResources.Translator. Until Initialize finishes, AppResources keeps its default,
 * empty Translator.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using ContentSystem.Resources;
using Newtonsoft.Json;
using XLog;

namespace BRITEVEX.TextResources
{
    public class TextResourceService
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(TextResourceService));
        private readonly ResourceFactory _resourceFactory;
        private readonly Translator _translator;

        public TextResourceService(ResourceFactory resourceFactory, Translator translator)
        {
            _resourceFactory = resourceFactory;
            _translator = translator;
        }

        public async Task Initialize()
        {
            var timer = Stopwatch.StartNew();
            
            var translations = await LoadEmbeddedTranslations();
            
            timer.Stop();
            Log.Info($"Embedded translations loaded. Duration: {timer.ElapsedMilliseconds}ms");
            
            _translator.SetTranslations(translations);

            // This assignment comes after SetTranslations, so AppResources is switched only once
            // the dictionary is filled.
            AppResources.Translator = _translator;
        }

        private async Task<IReadOnlyDictionary<string, string>> LoadEmbeddedTranslations()
        {
            using (var stream = _resourceFactory.OpenStream("Translations/translations.json"))
            {
                // A missing resource surfaces as FileNotFoundException out of Initialize, and
                // AppResources keeps its previous translator.
                if (stream == null)
                {
                    throw new FileNotFoundException("Translations file wasn't found.");
                }

                using (var streamReader = new StreamReader(stream))
                {
                    // A file holding JSON null yields null here, which SetTranslations rejects
                    // with ArgumentNullException.
                    return JsonConvert.DeserializeObject<IReadOnlyDictionary<string, string>>(await streamReader.ReadToEndAsync());
                }
            }
        }
    }
}
