/*
 * Preloads a bonus game whose content depends on the server's start response. Init starts the
 * start request, Load only stores the progress reporter and token, and BuildResult awaits the
 * request before choosing a content directory from the number of returned values. BuildResult then
 * creates the resource manager, reads the configuration and picks components, and only after that
 * runs the base loading with the stored progress and token. So Init and Load must both be called
 * before BuildResult.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Controls.Components;
using BRITEVEX.Machines.Slots.Controls.Components.BonusComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.BonusComponentStrategies;
using BRITEVEX.Machines.Utils;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Extensions.Collection;
using BRITEVEX.Shared.Logging;
namespace BRITEVEX.Machines.Slots.Games.Game256
{
	class CloversBellsBonusPreloaderStrategy : BonusXmlPreloaderStrategy
	{
		/// <summary>
		/// Kept from Load so the deferred base.Load in BuildResult can report progress and observe
		/// cancellation.
		/// </summary>
		private IProgress<float> _progress;
        private CancellationToken _stopToken;

        public CloversBellsBonusPreloaderStrategy (int gameId, bool isRestored, SpinResponseEx spinResponse, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, MachineResourceFactory resourceManager)
			: base (gameId, isRestored, spinResponse, executionStrategies, machinesExecutionStrategies, resourceManager)
		{
		}

		
		
		public override void Init (IGameApi gameApi, IViewContext viewContext, CancellationToken stopToken)
		{
			StartRequestTask (gameApi, viewContext, stopToken);
		}

		public override void Load (IProgress<float> progress, CancellationToken stopToken)
        {
            _progress = progress;
            _stopToken = stopToken;
        }

		public override async Task<OperationResult<BonusPreloaderResultBase>> BuildResult (CancellationToken stopToken)
		{
			// This awaits the task started in Init, and would fail if Init was never called.
			var startResponse = await _startRequesTask;

            // A cancelled request ends here, before any resources are created.
            if (startResponse.IsCancelled)
            {
				return new OperationResult<BonusPreloaderResultBase> ();
            }

			if (startResponse.Result == null)
            {
                return new OperationResult<BonusPreloaderResultBase> (null);
            }
			// Exactly BONUS_VALUES_COUNT (5) values selects the strategy's ContentDirectory; any
			// other count, such as 3, loads the "scatter" content.
			var contentDirectory = startResponse.Result.values.Length == CloversBellsConstants.BONUS_VALUES_COUNT ? ContentDirectory : "scatter";
			// This must come before ReadConfiguration, which reads through this resource manager.
			_resourceManager = _machineResourceFactory.Create(contentDirectory);
			
            _configuration = ReadConfiguration(_resourceManager);
            _components = GetComponents(_isRestored);

            // Base loading waits until here because the resource manager it works with is only
            // known after the response arrives.
            base.Load(_progress, _stopToken);


            var result = new BonusPreloaderResult
            {
                ResourceManager = _resourceManager,
                Configuration = _configuration,
                StartResponse = startResponse.Result,
                AdditionalParams = new AdditionalBonusGameParams
                {
                    SpinResponse = _spinResponse
                }
            };

            return new OperationResult<BonusPreloaderResultBase>(result);
		}
	}

}
