/*
 * Gets the UI configuration from the configurator and hands it to the UI settings provider.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Arena.Load.Interfaces;
using BRITEVEX.Arena.UiConfigurations;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class UiConfigLoaderExtender : TaskResultNodeBase
    {
        /// <summary>
        /// Lazy, so the configurator is only created the first time Execute reads Value.
        /// </summary>
        private readonly Lazy<IUiConfigurator> _uiConfigurator;
        private readonly BRITEVEX.Arena.UiConfigurations.Settings.IUiSettingsProvider _settingsProvider;

        public UiConfigLoaderExtender(Lazy<IUiConfigurator> uiConfigurator, 
                                      BRITEVEX.Arena.UiConfigurations.Settings.IUiSettingsProvider settingsProvider)
        {
            _uiConfigurator = uiConfigurator;
            _settingsProvider = settingsProvider;
        }
        
        public override async Task Execute()
        {
            await SetUiConfiguration();
        }
        
        private async Task SetUiConfiguration()
        {
            // If GetConfiguration throws, Set is never called and the exception propagates out of
            // Execute.
            var ui = await _uiConfigurator.Value.GetConfiguration();
            _settingsProvider.Set(ui);
        }
    }
}
