using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using SYDENOR.Common.Settings;
using System;
using SYDENOR.Common.UI;
using System.Threading;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.SlotEventDispatcher;
using ContentSystem.Scenes;
using SceneFactory = ContentSystem.Scenes.SceneFactory;
using SYDENOR.Common.View;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.Slots.Components.Infra;
using EventBus;
using BRITEVEX.Contracts.Common;
using SYDENOR.Common.Utils;
using ReelsEngine;
using System.Collections.ObjectModel;
using ArtEngine.Core.ArtEngine.Config;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Core
{
    /// <summary>
    /// Контекст для построителей анимаций. 
    /// Содержит в себе ссылки на действия/данные, необходимые построителям анимаций.
    /// Этот контекст является прослойкой между ArtEngine и игрой. 
    /// </summary>
    public class ArtEngineContext
    {
        /// <summary>
        /// ID игры, в которой произошло обращение к ArtEngine.
        /// </summary>
        public int GameId;

        /// <summary>
        /// Фабрика сцен для данной игры.
        /// </summary>
        public SceneFactory SceneFactory;

        /// <summary>
        /// Геометрия сцен для реелов.
        /// </summary>
        public object ConfDataRes;

        /// <summary>
        /// Сами анимации.
        /// </summary>
        public object ConfDataAnim;

        /// <summary>
        /// Сцена, в которой отображаются попапы.
        /// </summary>
        public AbstractNode PopupsRootScene;

        /// <summary>
        /// Сцена, в которой происходят анимации реелов.
        /// </summary>
        public AbstractNode RootScene;

        /// <summary>
        /// Фабрика для оверлеев загрузки.
        /// </summary>
        public IOverlayFactory LoadingOverlayFactory;

        /// <summary>
        /// Вью-контекст для страниц машины.
        /// </summary>
        public IViewContext GameViewContext;

        /// <summary>
        /// Вью-контекст для глобальных страниц.
        /// </summary>
        public IViewContext GlobalViewContext;

        /// <summary>
        /// Токен завершения ArtEngine
        /// </summary>
        public CancellationToken DisposeToken;

        /// <summary>
        /// Проброшенная сервис шины событий
        /// </summary>
        public IEventBusService EventBus;

        public MachinesEventAggregator MachinesEventAggregator;

        /// <summary>
        /// Настройки шаринга машины
        /// </summary>
        public UserSettingsProvider MachinePopupSharingSettings;
        
        public IGameApi GameApi;
        public IExecutionStrategies ExecutionStrategies;
        public MachinesExecutionStrategies MachinesExecutionStrategies;
        public GameEnvironment GameEnvironment;
        public IBalanceProvider BalanceProvider;
        public Func<ReadOnlyCollection<ReelEngine>> GetReelEnginesFunc;
        public Func<ISlotEventDispatcher> GetSlotEventDispatcherFunc;
    }
}
