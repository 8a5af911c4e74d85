/*
 * Base for bonus preloading where the minigame is described by a config.xml file. Init reads the
 * configuration and then builds a MinigameResourceManager from its rounds. BuildResult later
 * awaits the start response supplied by a subclass and packs it together with that configuration
 * and resource manager. Both are kept in protected fields set during Init, so Init has to run
 * before BuildResult, and the configuration has to be read before paths are chosen.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SM.Boom.UI;
using BRITEVEX.Machines.Bind;
using IResourceLoader = BRITEVEX.Machines.Resources.IResourceLoader;
using BRITEVEX.Machines.Controllers.Common;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Resources;
using MinigameEngine.Core.Configuration;
using MinigameEngine.Infrastructure.Configuration;
using MinigameEngine.Infrastructure.Enums;


namespace BRITEVEX.Machines.Controllers.PreloaderStrategy
{
    public abstract class AbstractBonusXmlPreloaderStrategy : AbstractBonusPreloaderStrategy
    {
        /// <summary>
        /// Appended to the config folder, or to a custom root when one is given, to form the
        /// configuration path.
        /// </summary>
        private const string ConfigPath = "config.xml";

        protected MiniGameConfigurationHolder ConfigurationHolder;
        protected MinigameResourceManager MinigameResourceManager;


        protected AbstractBonusXmlPreloaderStrategy(IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, MachinesResourceFactory resourceFactory, MachinesSceneFactory sceneFactory) : base(executionStrategies, machinesExecutionStrategies, resourceFactory, sceneFactory)
        {
        }

        public override void Init(IGameApi gameApi, IViewContext viewContext, CancellationToken stopToken)
        {
            // Init only forwards to ContinueInit, which subclasses override to add steps before or
            // after the shared ones.
            ContinueInit(gameApi, viewContext, stopToken);
        }

        protected virtual void ContinueInit(IGameApi gameApi, IViewContext viewContext, CancellationToken stopToken)
        {
            // Order matters: GetComponents calls GetPathsToLoad, which reads ConfigurationHolder
            // unless the bonus is restored.
            ConfigurationHolder = ReadConfiguration();
            Components = GetComponents(IsRestored);
        }

        protected abstract Task<MachinesRequestResult<GameNRE.Model.CommonResponse>> GetStartBonusResponse();

        public override async Task<MachinesRequestResult<BonusPreloaderResultBase>> BuildResult(CancellationToken stopToken)
        {
            var requestResult = await GetStartBonusResponse();

            // Cancelled and invalid requests are passed on as the matching empty results; Result
            // is read only when neither flag is set.
            if(requestResult.IsCancelled)
                return MachinesRequestResult<BonusPreloaderResultBase>.CancelledResult;

            if(requestResult.IsInvalid)
                return MachinesRequestResult<BonusPreloaderResultBase>.InvalidResult;

            var response = requestResult.Result;

            return new MachinesRequestResult<BonusPreloaderResultBase>(
                new BonusPreloaderResult
                {
                    XmlMinigameResourceManager = MinigameResourceManager,
                    ConfigurationHolder = ConfigurationHolder,
                    StartResponse = response,
                    AdditionalParams = new AdditionalBonusGameParams
                    {
                        SpinResponse = SpinResponse,
                    }
                });
        }

        /// <summary>
        /// The path is customRoot, or the resource factory's config folder when customRoot is null,
        /// followed by "/config.xml"; for example, a customRoot of "bonus" opens
        /// "bonus/config.xml". The stream is disposed when this block ends, after Read has parsed
        /// it, while the reader itself is kept in the holder.
        /// </summary>
        protected MiniGameConfigurationHolder ReadConfiguration(string customRoot = null)
            {
                using (var stream = ResourceFactory.OpenStream($"{customRoot ?? ResourceFactory.GetConfigFolder()}/{ConfigPath}", null))
                {
                    var reader = new XmlMiniGameConfigurationReader(stream);
    
                    return new MiniGameConfigurationHolder(reader.Read(), reader);
                }
            }
    

        /// <summary>
        /// Besides returning the single loader, this stores the new resource manager in
        /// MinigameResourceManager, which BuildResult passes on.
        /// </summary>
        protected IResourceLoader[] GetComponents(bool isRestored, string customRoot = null)
        {
            var pathsToLoad = GetPathsToLoad(isRestored);

            MinigameResourceManager = new MinigameResourceManager(
                SceneFactory,
                pathsToLoad, customRoot);

            return new IResourceLoader[]
            {
                MinigameResourceManager
            };
        }

        /// <summary>
        /// A restored bonus preloads no scenes. Otherwise only the first two rounds count: one
        /// round gives its scene; two rounds give both scenes when the first round's type equals
        /// Free ignoring case, and only the first scene otherwise; no rounds throws
        /// InvalidDataException. For example, rounds typed free, pick, pick yield the scenes of the
        /// first two rounds.
        /// </summary>
        protected virtual string[] GetPathsToLoad(bool isRestored)
        {
            if (isRestored)
                return new string[0];

            var rounds = ConfigurationHolder.Configuration.Rounds.Take(2).ToArray();

            switch (rounds.Length)
            {
                case 1:
                    return new[] { rounds[0].Scene };
                case 2:
                    if (string.Equals(rounds[0].Type, RoundType.Free.ToString(), StringComparison.OrdinalIgnoreCase))
                        return new[] { rounds[0].Scene, rounds[1].Scene };

                    return new[] { rounds[0].Scene };
                default:
                    throw new InvalidDataException();
            }
        }

    }
}
