/*
 * Startup controller that prepares remote assets when the resource manager downloads from the
 * server. It initializes the provider under two retry strategies, one showing a generic error
 * popup and one a connection-lost popup. If the controller is still alive afterwards, it turns
 * each remote package into a one-resource bundle and starts the resource manager with all bundle
 * ids as dependencies. Completion with Unit.Nothing happens in every case, including when
 * downloading is off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EventStreaming;
using Evtero;
using RemoteResources;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Network;
using SYDENOR.Common.Resources;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Assets.Logic;
using BRITEVEX.Shared.Assets.Model;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views;

namespace BRITEVEX.Shared.Assets
{
    public class RemoteAssetsConfigurationController: ControllerWithResultBase
    {
        private readonly ResourceManager _resourceManager;
        private readonly IEventStreaming _es;

        private readonly RemoteAssetsProvider _provider;
        private readonly IRemoteResourceManager<string, RemoteAssetsPackage> _manager;
        private readonly ExecutionStrategies _strategies;
        private readonly UIFactory _uiFactory;
        
        public RemoteAssetsConfigurationController(RemoteAssetsProvider provider, RemoteAssetsManager manager,
            ExecutionStrategies strategies, UIFactory uiFactory, ResourceManager resourceManager, IEventStreaming es)
        {
            _provider = provider;
            _manager = manager;
            _strategies = strategies;
            _uiFactory = uiFactory;
            _resourceManager = resourceManager;
            _es = es;
        }

        public override bool HasFastInitialization { get { return true; } }

        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            if (_resourceManager.DownloadFromServer)
            {
                // Provider initialization is wrapped twice. RemoteResourceException retries behind
                // GenericErrorPopup and NoResponseException behind ConnectionLostPopup, and both
                // stop on StopToken.
                await Exec.AsyncBlock(async delegate
                {
                    await _provider.Initialize();
                }).With(delegate(Func<Task> func)
                {
                    return _strategies.RetryWithPopupOn<RemoteResourceException>(func, ViewContext, GenericErrorPopup, StopToken);
                }).With(delegate(Func<Task> func)
                {
                    return _strategies.RetryWithPopupOn<NoResponseException>(func, ViewContext, ConnectionLostPopup, StopToken);
                }).Build();

                // The retries can outlast the controller, so the manager is only started if it is
                // still alive after the await.
                if (IsControllerAlive)
                {
                    // assets -> RemoteResources
                    var rps = _provider.GetRemotePackages();
                    // Each package becomes its own bundle whose id is the package's BundleId. Two
                    // packages sharing a BundleId give two bundles with the same id.
                    var bundles = rps.Select(a => new RemoteResourceBundle<string, RemoteAssetsPackage>
                    {
                        Id = a.BundleId,
                        Resources = { a }
                    }).ToArray();
                    // Every bundle id is passed as a dependency.
                    var dependencies = rps.Select(a => a.BundleId).ToArray();
                    _manager.Run(bundles, dependencies, new List<string>(0), false, string.Empty);
                }
            }

            // Reached whether downloading was skipped, done, or the controller died meanwhile.
            Complete(Unit.Nothing);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }

        private Popup<Unit> GenericErrorPopup()
        {
            return _uiFactory.CreateAndInitialize<GenericErrorPopup>().WithoutCloseButton().WithoutCancellation();
        }

        private Popup<Unit> ConnectionLostPopup()
        {
            // A ConnectionLostPopupEvent is sent each time this popup is built, once per retry
            // prompt.
            _es.SendEvent(new ConnectionLostPopupEvent());
            return _uiFactory.CreateAndInitialize<ConnectionLostPopup>().WithoutCloseButton().WithoutCancellation().SetGenericErrorText();
        }
    }
}
