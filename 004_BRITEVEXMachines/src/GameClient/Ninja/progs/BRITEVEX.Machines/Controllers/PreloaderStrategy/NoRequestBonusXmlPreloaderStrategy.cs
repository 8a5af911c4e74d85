/*
 * A variant of the XML bonus strategy that sends no start request. Init only creates the resource
 * manager, reads config.xml and selects the scene loaders. BuildResult returns a task that has
 * already completed, and its result holds a new, empty CommonResponse where a server reply would
 * otherwise be.
 */
namespace BRITEVEX.Machines.Controllers.PreloaderStrategy
{
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Machines.Controllers.PreloaderResults;
    using Machines.Networking.API;
    using Machines.Networking.Model;
    using Machines.Resources;
    using SYDENOR.Common.UI;
    using Shared.API.Model.GameNRE;
    using Shared.Common;

    public class NoRequestBonusXmlPreloaderStrategy : BonusXmlPreloaderStrategy
    {
        public delegate NoRequestBonusXmlPreloaderStrategy Factory(int gameId, bool isRestored, SpinResponseEx spinResponse);

        public NoRequestBonusXmlPreloaderStrategy(int gameId, bool isRestored, SpinResponseEx spinResponse, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, MachineResourceFactory resourceManager)
            : base(gameId, isRestored, spinResponse, executionStrategies, machinesExecutionStrategies, resourceManager) { }

        public override void Init(IGameApi gameApi, IViewContext viewContext, CancellationToken stopToken)
        {
            _resourceManager = _machineResourceFactory.Create(ContentDirectory);

            _configuration = ReadConfiguration(_resourceManager);
            _components = GetComponents(_isRestored);
        }

        public override Task<OperationResult<BonusPreloaderResultBase>> BuildResult(CancellationToken stopToken)
        {
            // This result never reports cancellation or a null response, because there is no
            // request to wait for, and stopToken is not checked.
            return Task.FromResult(new OperationResult<BonusPreloaderResultBase>(
            new BonusPreloaderResult()
            {
                ResourceManager = _resourceManager,
                Configuration = _configuration,
                StartResponse = new CommonResponse(),
                AdditionalParams = new AdditionalBonusGameParams() { SpinResponse = _spinResponse }
            }));
        }

        protected override IResourceLoader[] GetComponents(bool isRestored)
        {
            if (isRestored)
                return new IResourceLoader[0];

            // Only the first round's scene is preloaded, whatever its type. A configuration with
            // no rounds gives an empty array instead of the InvalidDataException the base class
            // throws.
            return _configuration.Rounds.Take(1).Select(r => new MinigameResourceLoader(r.Scene))
                                                .OfType<IResourceLoader>()
                                                .ToArray();
        }
    }
}
