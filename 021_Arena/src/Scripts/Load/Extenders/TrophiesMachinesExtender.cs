/*
 * When both the Trophies and TrophiesLobbyIndication features are enabled, asks the "SM.Trophies"
 * command target for "GetTrophiesEligibleMachines" with a null argument. The integer array it
 * returns is applied to the session's games. If either feature is off, no command is sent.
 */
using System;
using System.Threading.Tasks;
using Linq.Extras;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.AutofacExtensions.Commands;
using BRITEVEX.EventBusExtensions.Commands;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class TrophiesMachinesExtender : TaskResultNodeBase
    {
        private readonly IFeatureProvider _featureProvider;
        private readonly GameSession _gameSession;
        private readonly GenericCommandProxy  _commandProxy;

        public TrophiesMachinesExtender(IFeatureProvider featureProvider,
                                        GameSession gameSession,
                                        GenericCommandProxy commandProxy)
        {
            _featureProvider = featureProvider;
            _gameSession = gameSession;
            _commandProxy = commandProxy;
        }

        public override async Task Execute()
        {
            await SetupTrophiesMachines();
        }

        private async Task SetupTrophiesMachines()
        {
            // Both feature checks must pass, and the second is only evaluated when the first one
            // is true.
            if (_featureProvider.IsFeatureIdEnabled(GameFeatureString.Trophies) &&
                _featureProvider.IsFeatureIdEnabled(GameFeatureString.TrophiesLobbyIndication))
            {
                var trophiesEligableMachine = await _commandProxy.Execute<int[], object>("SM.Trophies", "GetTrophiesEligibleMachines", null);

                // A null or empty result leaves the games untouched, so any trophy marks they
                // already carry are kept.
                if (!trophiesEligableMachine.IsNullOrEmpty())
                {
                    _gameSession.Games.UpdateTrophiesGames(trophiesEligableMachine);
                }
            }
        }
    }
}
