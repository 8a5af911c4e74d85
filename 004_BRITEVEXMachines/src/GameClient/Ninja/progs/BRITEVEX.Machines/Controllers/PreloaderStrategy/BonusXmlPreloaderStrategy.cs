/*
 * Prepares an XML-configured bonus minigame for play. Init creates the resource manager for the
 * content directory, starts the bonus start request, then parses config.xml into a
 * MiniGameConfiguration and picks from its rounds the scene loaders to preload. BuildResult later
 * awaits the request and puts the resource manager, the configuration, the server response and the
 * spin response that triggered the bonus into a BonusPreloaderResult. GetComponents reads
 * _configuration, so ReadConfiguration has to run before it.
 */
namespace BRITEVEX.Machines.Controllers.PreloaderStrategy
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Machines.Resources;
    using Machines.Controllers.PreloaderResults;
    using Machines.Networking.API;
    using Machines.Networking.Model;
    using SYDENOR.Common.UI;
    using Shared.API.Model.GameNRE;
    using Shared.Common;

    using global::MinigameEngine.Core.Configuration;
    using global::MinigameEngine.Infrastructure.Configuration;
    using global::MinigameEngine.Infrastructure.Enums;

    public class BonusXmlPreloaderStrategy : AbstractBonusPreloaderStrategy
    {
        public delegate BonusXmlPreloaderStrategy Factory(int gameId, bool isRestored, SpinResponseEx spinResponse);

        /// <summary>
        /// The parsed config.xml, set in Init and read by GetComponents and BuildResult.
        /// </summary>
        protected MiniGameConfiguration _configuration;

        public BonusXmlPreloaderStrategy(int gameId, bool isRestored, SpinResponseEx spinResponse, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, MachineResourceFactory resourceManager)
            : base(gameId, executionStrategies, machinesExecutionStrategies, isRestored, spinResponse, resourceManager) { }

        /// <summary>
        /// A relative path, opened through the resource manager created for ContentDirectory.
        /// </summary>
        private string ConfigPath
        {
            get { return "config.xml"; }
        }

        public override void Init(IGameApi gameApi, IViewContext viewContext, CancellationToken stopToken)
        {
            _resourceManager = _machineResourceFactory.Create(ContentDirectory);

            StartRequestTask(gameApi, viewContext, stopToken);

            // Must come before GetComponents on the next line, which reads the rounds from
            // _configuration.
            _configuration = ReadConfiguration(_resourceManager);
            _components = GetComponents(_isRestored);
        }

        public override async Task<OperationResult<BonusPreloaderResultBase>> BuildResult(CancellationToken stopToken)
        {
            OperationResult<CommonResponse> taskResult = await _startRequesTask;

            // A cancelled request gives an OperationResult built with no arguments. A finished
            // request with no response gives one that wraps null. Neither case builds a
            // BonusPreloaderResult.
            if (taskResult.IsCancelled)
                return new OperationResult<BonusPreloaderResultBase>();

            if (taskResult.Result == null)
                return new OperationResult<BonusPreloaderResultBase>(null);

            var result = new BonusPreloaderResult()
            {
                ResourceManager = _resourceManager,
                Configuration = _configuration,
                StartResponse = taskResult.Result,
                AdditionalParams = new AdditionalBonusGameParams() { SpinResponse = _spinResponse }
            };

            return new OperationResult<BonusPreloaderResultBase>(result);
        }

        protected MiniGameConfiguration ReadConfiguration(IResourceProvider resourceProvider)
        {
            // The stream is disposed as soon as Read returns, so the whole configuration is parsed
            // inside the using block.
            using (Stream stream = resourceProvider.OpenStream(ConfigPath))
            {
                var reader = new XmlMiniGameConfigurationReader(stream);
                MiniGameConfiguration config = reader.Read();
                return config;
            }
        
        }

        protected virtual IResourceLoader[] GetComponents(bool isRestored)
        {
            // A restored bonus preloads no scenes at all.
            if (isRestored)
                return new IResourceLoader[0];

            // Only the first two rounds decide the outcome, so a configuration with three or more
            // rounds is handled like one with two.
            var rounds = _configuration.Rounds.Take(2).ToArray();

            if (rounds.Length == 1)
            {
                return rounds.Select(r => new MinigameResourceLoader(r.Scene))
                    .OfType<IResourceLoader>()
                    .ToArray();
            }

            if (rounds.Length == 2)
            {
                // Round types are compared as strings against the enum name, ignoring case. For
                // example, rounds [cinematic, Game] load both scenes, while rounds [Game, Game]
                // load only the first scene.
                if (string.Equals(rounds[0].Type, RoundType.Cinematic.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    return rounds.Select(r => new MinigameResourceLoader(r.Scene))
                        .OfType<IResourceLoader>()
                        .ToArray();
                }

                return rounds.Take(1)
                             .Select(r => new MinigameResourceLoader(r.Scene))
                             .OfType<IResourceLoader>()
                             .ToArray();
            }

            // Reached only when the configuration has no rounds.
            throw new InvalidDataException();
        }

        /// <summary>
        /// Holds one round's scene path. Load asks the builder for a SceneObject at that path.
        /// </summary>
        protected class MinigameResourceLoader : IResourceLoader
        {
            private readonly string _scenePath;

            public MinigameResourceLoader(string scenePath)
            {
                _scenePath = scenePath;
            }

            public void Load(IResourceBuilder resourceBuilder)
            {
                resourceBuilder.Build<Evtero.Scene.SceneObject>(_scenePath);
            }
        }
    }
}
