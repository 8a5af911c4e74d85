/*
 * Loads the UI configuration either from the remote configuration API or from an embedded JSON
 * resource, parsing the resource with JsonFormatter into a UiConfigurationDto. Any remote failure
 * reaches the caller as RemoteConfigLoadingFailedException, so UiConfigurator can catch one type
 * and fall back to the embedded file. Embedded failures are logged as fatal and rethrown
 * unchanged. Each load logs when it starts.
 */
using System.IO;
using System.Threading.Tasks;
using ContentSystem.Resources;
using Core.Utils;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Network;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.UiConfig;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Arena.UiConfigurations
{
   public class UiConfigLoader : IUiConfigLoader
   {
      private const string ConfigEmbededPath = "UiConfiguration/ui_config.json";
      private const string DotComConfigEmbededPath = "UiConfiguration/ui_config_dotcom.json";
      
      private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("UiConfigLoader");
      
      private readonly ResourceFactory _resourceFactory;
      private readonly IUiConfigurationApi _configurationApi;
      private readonly ExecutionStrategies _executionStrategies;

      public UiConfigLoader(ResourceFactory resourceFactory, IUiConfigurationApi configurationApi, ExecutionStrategies executionStrategies)
      {
         _resourceFactory = resourceFactory;
         _configurationApi = configurationApi;
         _executionStrategies = executionStrategies;
      }
      
      /// <summary>
      /// Adds only failure logging around LoadRemoteConfiguration. The bare throw keeps the
      /// original exception and stack trace for the caller.
      /// </summary>
      public async Task<UiConfigurationDto> GetRemoteConfiguration()
      {
         Log.Info(LogCategory.Application | LogCategory.Network | LogCategory.Init,
            "Starting loading remote ui configuration");

         try
         {
            return await LoadRemoteConfiguration();
         }
         catch (RemoteConfigLoadingFailedException e)
         {
            Log.Error(LogCategory.Application | LogCategory.Network | LogCategory.Init,
               "Unable to load remote ui configuration.", e);
            throw;
         }
      }

      /// <summary>
      /// The API call is wrapped by ReturnOnRecoverableException with null as its second argument.
      /// A null result is then treated as a failed load rather than returned.
      /// </summary>
      private async Task<UiConfigurationDto> LoadRemoteConfiguration()
      {
         try
         {
            var configuration = await Exec.AsyncBlock(() => _configurationApi.GetConfiguration())
               .With(func => _executionStrategies.ReturnOnRecoverableException(func, null))
               .Build();

            if (configuration != null)
            {
               return configuration;
            }

            // This throw sits inside the try, so the catch below wraps it again. The caller then
            // receives a RemoteConfigLoadingFailedException whose inner exception is this one.
            throw new RemoteConfigLoadingFailedException("Failed to load remote UI configuration");
         }
         catch (System.Exception e)
         {
            // Every exception type is converted here, so the catch in GetRemoteConfiguration
            // matches every failure from this method.
            throw new RemoteConfigLoadingFailedException("Failed to load remote UI configuration", e);
         }
      }
      
      /// <summary>
      /// Opens the resource at ConfigEmbededPath and disposes the stream once parsing returns. Any
      /// failure, from opening the resource to parsing the JSON, is logged as fatal and rethrown as
      /// is.
      /// </summary>
      public UiConfigurationDto GetEmbededConfig()
      {
         Log.Info(LogCategory.Application | LogCategory.Network | LogCategory.Init,
            "Starting loading embeded ui configuration");

         try
         {
            using (var stream = _resourceFactory.OpenStream(ConfigEmbededPath))
            {
               return ReadConfig(stream);
            }
         }
         catch (System.Exception e)
         {
            Log.Fatal(LogCategory.Application | LogCategory.Network | LogCategory.Init,
               "Unable to load embeded ui configuration", e);
            throw;
         }
      }
      
      private UiConfigurationDto ReadConfig(Stream stream)
      {
         using (var reader = new StreamReader(stream))
         {
            // Reads the whole stream as text before parsing, so a partial read never reaches the
            // formatter.
            return ParseString(reader.ReadToEnd());
         }
      }

      private UiConfigurationDto ParseString(string str)
      {
         try
         {
            // The as cast gives null instead of throwing if the formatter returns another type.
            // Parse errors are logged here and then logged again as fatal by GetEmbededConfig.
            return new JsonFormatter().Deserialize(typeof(UiConfigurationDto), str) as UiConfigurationDto;
         }
         catch (System.Exception e)
         {
            Log.Error(LogCategory.Application | LogCategory.Init,
               "Unable to parse ui configuration", e);
            throw;
         }
      }
   }
}
