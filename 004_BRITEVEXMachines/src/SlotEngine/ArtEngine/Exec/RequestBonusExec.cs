/*
 * Base for animation-step executors that call the game server during a bonus round. It holds the
 * dependencies that subclasses need to send a request and wrap it in error handling. Through
 * SaveResponse, it copies the fields of a bonus response into the data builder under fixed string
 * keys so later steps can read them. Subclasses build the request, run it through the execution
 * strategies and pass the result to SaveResponse before ending the animation context.
 */
using BRITEVEX.Machines.SlotEngine.ArtEngine.Exec;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using Core;
using EventBus;
using SYDENOR.Common.View;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Utils;
using XLog;
using SYDENOR.Common.Utils;
using SYDENOR.Common.Logging;
using System.Collections.Generic;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    /// <summary>
    /// Abstract and has no Exec override of its own; when and how a request is made is decided by
    /// subclasses.
    /// </summary>
    public abstract class RequestBonusExec : BaseRequestExec
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("RequestBonusExec");

        /// <summary>
        /// Assigned once in the constructor and shared read-only with subclasses, which pass them
        /// into the request and its error-handling wrappers.
        /// </summary>
        protected readonly int GameId;
        protected readonly IGameApi GameApi;
        protected readonly IDataBuilder Builder;
        protected readonly IViewContext ViewContext;
        protected readonly IExecutionStrategies ExecutionStrategies;
        protected readonly MachinesExecutionStrategies MachinesExecutionStrategies;

        /// <summary>
        /// Only the publisher goes to BaseRequestExec; everything else is stored here for
        /// subclasses.
        /// </summary>
        public RequestBonusExec(int gameId, IDataBuilder builder, IGameApi gameApi, IViewContext viewContext, IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, IEventBusService publisher)
            : base(publisher)
        {
            GameId = gameId;
            GameApi = gameApi;
            Builder = builder;
            ViewContext = viewContext;
            ExecutionStrategies = executionStrategies;
            MachinesExecutionStrategies = machinesExecutionStrategies;
        }

        /// <summary>
        /// Each value goes to the builder under a string key that mostly matches the field name.
        /// Readers elsewhere must use these exact strings, for example "multiplayer" and
        /// "bonus_step_history", so renaming a key here changes what other steps find.
        /// </summary>
        protected void SaveResponse(BRITEVEX.GameNRE.Model.CommonResponse response)
        {
            // A response with no additionalValues counts as the start of a new bonus game: null
            // gives isStartNewGame true, and any object, even an empty one, gives false.
            var isStartNewGame = response.additionalValues == null;
            // The whole response is stored as well as its parts, so a reader can reach fields that
            // are not split out below.
            Builder.Save("LastBonusResponse", response);
            Builder.Save("isStartNewGame", isStartNewGame);
            Builder.Save("IsOld", response.IsOld);
            Builder.Save("bonusState", response.bonusState);
            Builder.Save("bonusStateInt", response.bonusStateInt);
            Builder.Save("bonusUniqueId", response.bonusUniqueId);
            Builder.Save("userSelection", response.userSelection);
            Builder.Save("bonusMaxLevel", response.bonusMaxLevel);
            Builder.Save("bonusRound", response.bonusRound);
            Builder.Save("amount", response.amount);
            Builder.Save("failsCount", response.failsCount);
            Builder.Save("levelAmount", response.levelAmount);
            Builder.Save("totalbet", response.totalbet);
            Builder.Save("totalWin", response.totalWin);
            Builder.Save("multiplayer", response.multiplayer);
            Builder.Save("bonusWinSum", response.bonusWinSum);
            Builder.Save("icons", response.icons);
            Builder.Save("bonusFinishType", response.bonusFinishType);
            Builder.Save("jackpot", response.jackpot);
            Builder.Save("bonusLevel", response.bonusLevel);
            Builder.Save("replayBonusAvailable", response.replayBonusAvailable);
            Builder.Save("values", response.values);
            Builder.Save("wilds", response.wilds);
            Builder.Save("zIcons", response.zIcons);
            Builder.Save("additionalValues", response.additionalValues);
            Builder.Save("userChoices", response.userChoices);
            Builder.Save("bonus_step_history", response.bonus_step_history);
            Builder.Save("savedDataByLevels", response.savedDataByLevels);
            Builder.Save("winType", response.winType);
            Builder.Save("winningSet", response.winningSet);
            Builder.Save("winTypes", response.winTypes);
            Builder.Save("addInfo", response.addInfo);
            Builder.Save("bonusWinType", response.bonusWinType);
            Builder.Save("bonusType", response.bonusType);
            Builder.Save("bonusPrizes", response.bonusPrizes);
            Builder.Save("FeatureMessages", response.FeatureMessages);
            Builder.Save("FeatureStates", response.FeatureStates);
            Builder.Save("sharedTokens", response.sharedTokens);
            Builder.Save("bonusItemInfo", response.bonusItemInfo);
            // Runs after all Save calls, so UpdateBonusResponse is called with every individual
            // key already written.
            Builder.UpdateBonusResponse(response);
        }
    }
}
