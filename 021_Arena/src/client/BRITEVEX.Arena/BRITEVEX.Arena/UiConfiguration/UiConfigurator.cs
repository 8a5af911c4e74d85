/*
 * Produces the UI settings for the session. It tries the remote configuration first and switches
 * to the embedded one if loading fails. If the remote config loads but cannot be built into a
 * model, it retries once with the embedded config. The _isLocalConfig flag records whether the
 * embedded source was used, and it is returned alongside the model.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Logging;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.Shared.API.Model.UiConfig;

namespace BRITEVEX.Arena.UiConfigurations
{
   public class UiConfigurator : IUiConfigurator
   {
      private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("UiConfigurator");
      
      private readonly IUiConfigLoader _uiConfigLoader;
      private readonly IUiSettingsModelBuilder _settingsModelBuilder;
      /// <summary>
      /// Set only by GetEmbededConfig and never cleared in this class, so once true it stays true
      /// for later calls on the same instance.
      /// </summary>
      private bool _isLocalConfig;

      public UiConfigurator(IUiConfigLoader uiConfigLoader, IUiSettingsModelBuilder settingsModelBuilder)
      {
         _uiConfigLoader = uiConfigLoader;
         _settingsModelBuilder = settingsModelBuilder;
      }      

      public async Task<UiSettingsData> GetConfiguration()
      {
         UiConfigurationDto configuration;
         
         try
         {
            configuration = await _uiConfigLoader.GetRemoteConfiguration();
         }
         catch (RemoteConfigLoadingFailedException)
         {
            // Errors from the embedded load are not caught here and propagate to the caller.
            configuration = GetEmbededConfig();
         }

         UiSettings model;
         try
         {
            model = GetSettings(configuration);
         }
         catch (InvalidUiConfigurationException exception)
         {
            // A remote config that fails to build gets exactly one embedded retry. If that retry
            // also fails, its exception leaves this catch block without the fatal log below.
            if (!_isLocalConfig)
            {
               configuration = GetEmbededConfig();
               model = GetSettings(configuration);
            }
            else
            {
               Log.Fatal(LogCategory.Application | LogCategory.Init, "UI settings can't be created", exception);
               // Reached only when the embedded config itself could not be built, because no
               // further fallback exists.
               throw;
            }
         }
         
         return new UiSettingsData{UiSettings = model, IsLocal = _isLocalConfig};
      }

      /// <summary>
      /// The flag is set before loading, so it reads true even if the embedded load then throws.
      /// </summary>
      private UiConfigurationDto GetEmbededConfig()
      {
         _isLocalConfig = true;
         return _uiConfigLoader.GetEmbededConfig();
      }
      
      /// <summary>
      /// Logs which source failed, then rethrows so GetConfiguration can decide whether to retry.
      /// </summary>
      private UiSettings GetSettings(UiConfigurationDto configuration)
      {
         try
         {
            return _settingsModelBuilder.GetModelFromConfig(configuration);
         }
         catch (InvalidUiConfigurationException e)
         {
            Log.Error(LogCategory.Application | LogCategory.Init, 
               $"Failed to build settings model from {(_isLocalConfig ? "local" : "remote")} config.", e);
            throw;
         }
      }
   }
}
