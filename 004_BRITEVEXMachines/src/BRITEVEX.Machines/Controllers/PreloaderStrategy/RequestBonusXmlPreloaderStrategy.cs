/*
 * XML bonus strategy that issues a start request through StartRequestTask. ContinueInit starts
 * that request before the base reads config.xml and builds the resource loaders.
 * GetStartBonusResponse returns the StartBonusRequestTask set up by that call, so Init must run
 * before BuildResult awaits it.
 */
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SM.Boom.UI;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.StateMachines.BonusFlow;

namespace BRITEVEX.Machines.Controllers.PreloaderStrategy
{
    public class RequestBonusXmlPreloaderStrategy : AbstractBonusXmlPreloaderStrategy
    {
        public RequestBonusXmlPreloaderStrategy(IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, MachinesResourceFactory resourceFactory, MachinesSceneFactory sceneFactory) : base(executionStrategies, machinesExecutionStrategies, resourceFactory, sceneFactory)
        {
        }

        protected override void ContinueInit(IGameApi gameApi, IViewContext viewContext, CancellationToken stopToken)
        {
            StartRequestTask(gameApi, viewContext, stopToken);
            base.ContinueInit(gameApi, viewContext, stopToken);
        }

        /// <summary>
        /// Returns the task field itself, so every call awaits the same request.
        /// </summary>
        protected override Task<MachinesRequestResult<GameNRE.Model.CommonResponse>> GetStartBonusResponse()
        {
            return StartBonusRequestTask;
        }

        public delegate RequestBonusXmlPreloaderStrategy Factory(int gameId, int bonusId, bool isRestored, SpinResponseEx spinResponse);
    }
}
