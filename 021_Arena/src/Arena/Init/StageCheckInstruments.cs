/*
 * Bundles the services one stage check needs into a single holder, so they can be passed around as
 * one argument. StageSelectItemsUpdater keeps one instance and hands it to every StageChecker it
 * creates.
 */
using Core.Http;
using SYDENOR.Common;
using SYDENOR.Common.Resources;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.Logging;

namespace BRITEVEX.Arena.Init
{
    public class StageCheckInstruments
    {
        /// <summary>
        /// Fields are public and readonly, so the references stay fixed after construction, though
        /// the objects they point to can still change.
        /// </summary>
        public readonly StageConfigurator Configurator;
        public readonly HttpService Service;
        public readonly SlotsGame Game;
        public readonly AppSettings Settings;
        public readonly IDeviceInfo DeviceInfo;
        public readonly ResourceManager Manager;
        public readonly IAesHelper AesHelper;
        public readonly ApplicationSettingsProvider SettingsProvider;
        public readonly ExecutionStrategies ExecStrategy;

        /// <summary>
        /// Stores each argument exactly as given, with no null checks, so a missing service only
        /// shows up when a check uses it.
        /// </summary>
        public StageCheckInstruments(StageConfigurator stageConfigurator, HttpService httpService, SlotsGame slotsGame,
            AppSettings appSettings, IDeviceInfo deviceInfo, ResourceManager resourceManager, IAesHelper aesHelper,
            ApplicationSettingsProvider applicationSettingsProvider, ExecutionStrategies execStrategy
            )
        {
            Configurator = stageConfigurator;
            Service = httpService;
            Game = slotsGame;
            Settings = appSettings;
            DeviceInfo = deviceInfo;
            Manager = resourceManager;
            AesHelper = aesHelper;
            SettingsProvider = applicationSettingsProvider;
            ExecStrategy = execStrategy;
        }
    }
}
