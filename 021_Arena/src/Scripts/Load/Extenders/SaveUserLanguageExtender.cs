/*
 * Publishes a "SaveUserLanguage" request over the event bus to the "SM.MultiLanguage" target,
 * carrying a LanguageData with the language id. It waits for the reply and then disposes the
 * request.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Events.Data;
using EventBus.Request.Publish;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Arena.Contracts;
using XLog;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class SaveUserLanguageExtender : TaskResultNodeBase
    {
        private readonly IEventBusService _eventBusService;

        public SaveUserLanguageExtender(IEventBusService eventBusService)
        {
            _eventBusService = eventBusService;
        }

        public override  async Task Execute()
        {
            // The language is the fixed value "en"; it is not read from any setting or profile
            // here.
            var language = "en"; 
            
            await SaveUserLanguage(language);
        }
        
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(SaveUserLanguageExtender));
        
        private async Task SaveUserLanguage(string language)
        {
            Log.Info($"Save user language as {language}");
            var languageData = new LanguageData()
            {
                LanguageId = language 
            };

            var request = _eventBusService.PublishRequest<SaveLanguageResultData>(
                "SM.MultiLanguage",
                "SaveUserLanguage",
                languageData);

            // The request is disposed only after its task has completed, so the reply is never cut
            // off early.
            await request.Task;
            request.Dispose();
        }
    }
}
