/*
 * Opens a clans tournament arena for OpenClanTurnamentsPage messages. Execute first requires both
 * the Clans segment and the ClanTournaments feature, then reads the tournament id from ActionData.
 * OpenClanTournamentArena asks the clans service for the current clan id over the event bus. Only
 * when that id is present does it send ShowClansTournamentsArena with the clan, tournament and
 * view context ids. Any missing piece ends with Default after at most a log line: a disabled
 * feature, an empty tournament id, a cancelled request, or a null or empty clan id.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Events.Data;
using EventBus.Request.Publish;
using BRITEVEX.Arena.Arena.UserActions.Actions;
using BRITEVEX.Arena.Contracts;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using SM.Segmentation.API;
using BRITEVEX.Shared.UserMessages;
using SYDENOR.Common.Controllers.Infra;
using EventBus.Extensions;
using XLog;

namespace BRITEVEX.Arena.Arena.UserActions.Actions.ClansTournaments
{
    public class OpenClansTournamentsArenaAction : UserActionBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(OpenClansTournamentsArenaAction));
        private readonly IFeatureProvider _featureProvider;
        private readonly IEventBusService _eventBus;

        public OpenClansTournamentsArenaAction(IFeatureProvider featureProvider, IEventBusService eventBus)
        {
            _featureProvider = featureProvider;
            _eventBus = eventBus;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            // Only the action is matched here; the feature checks run in Execute, so with the
            // features off, this action is still accepted and Execute just logs and returns.
            return message.Data.Action == MessageAction.OpenClanTurnamentsPage;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, 
            UserMessageModel message, ActionSource actionSource)
        {
            // Either check failing is enough to stop; both must be enabled to continue.
            if (!_featureProvider.IsSegmentIdEnabled(GameFeature.Clans) ||
                !_featureProvider.IsFeatureIdEnabled(GameFeatureString.ClanTournaments))
            {
                Log.Info("Feature provider can not provide Clans or ClanTournaments, because SegmentId or FeatureId is disabled");
                return ActionResult.Default;
            }
            
            var tournamentId = message.ActionData;
            
            // A null or empty ActionData is logged as a configuration error and nothing is sent.
            if (!string.IsNullOrEmpty(tournamentId))
            {
                // The view context id is read before any await and forwarded so the receiver knows
                // which context to show the arena in.
                await OpenClanTournamentArena(tournamentId, controller.ViewContext.Id);
            }
            else
            {
                Log.Error("Incorrect InApp configuration,  message.ActionData should contain tournamentId");
            }
            
            return ActionResult.Default;
        }

        private async Task OpenClanTournamentArena(string tournamentId, string viewContextId)
        {
            // The clan id must be resolved before the show request; an empty string stands for a
            // cancelled, failed or absent result, and then no request is sent.
            var clanId = await GetCurrentClanId();
            
            if (!string.IsNullOrEmpty(clanId))
            {
                // The reply type carries no data; awaiting the request's Task only makes Execute
                // finish after the arena request completes.
                await _eventBus.PublishRequest<UnitSerializable>("SM.ClansTournaments", "ShowClansTournamentsArena",
                    new ShowClansTournamentsArenaDto()
                    {
                        ClanId = clanId,
                        TournamentId = tournamentId,
                        ViewContextId = viewContextId
                    }).Task;
            }
        }

        private async Task<string> GetCurrentClanId()
        {
            // The request object is kept, not just its Task, so IsCanceled can be checked after
            // the await.
            var request = _eventBus.PublishRequest<CurrentClanIdDto>("SM.Clans", "GetCurrentClanId", UnitSerializable.Nothing);
            var clanIdDto = await request.Task;

            // A cancelled request yields an empty string rather than trusting the awaited value.
            if (request.IsCanceled)
            {
                Log.Info("Request.IsCanceled.");
                return string.Empty;
            }

            if (clanIdDto == null)
            {
                Log.Error("Can't get clan info, because response is null");
                return string.Empty;
            }

            // ClanId itself may still be null or empty; the caller guards against both with
            // IsNullOrEmpty.
            return clanIdDto.ClanId;
        }
    }
}
