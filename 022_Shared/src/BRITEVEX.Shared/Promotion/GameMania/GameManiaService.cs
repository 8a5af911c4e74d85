/*
 * Feeds the game-mania repository from two sources: "game-mania" messages from the messaging
 * service, and a timer that removes expired entries. Both go through UpdateGameManias, so
 * listeners learn of every change through GameManiaUpdated. The constructor starts both sources
 * and Dispose undoes both.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Core.Utils;
using Messaging;
using BRITEVEX.Messaging;
using BRITEVEX.Shared.Common.Model;
using Evtero;
using Evtero.Ext;
using BRITEVEX.Shared.Promotion.GameMania.Dto;
using XLog;

using GameManiaMessenger = Messaging.Message<BRITEVEX.Shared.Promotion.GameMania.Dto.GameManiaAsyncResponse>;

namespace BRITEVEX.Shared.Promotion.GameMania
{

    public class GameManiaService : IDisposable
    {

        private const float RefreshIntervalMs = 1000;

        private const string GameManiasUpdatedMessage = "game-mania";

        private static readonly Logger Log = LogManager.Default.GetLogger("GameManiaService");

        private readonly IRenvatraMessagingService _messagingService;
        private readonly GameManiaRepository _gameMania;

        private IDisposable _subscriptionToken;

        private GameTimer _expirationTimer;

        public GameManiaService(
            IRenvatraMessagingService messagingService, GameSession gameSession)
        {
            _messagingService = messagingService;
            _gameMania = gameSession.GameMania;
            SubscribeOnGameManias();
            SubscribeOnExpirationCheck();
        }

        public void Dispose()
        {
            _subscriptionToken.DisposeIfNotNull();
            _expirationTimer.Elapsed -= CheckGameManiaForExpiration;
            _expirationTimer.Stop();
        }

        /// <summary>
        /// Being async void, this runs without the constructor waiting, so _subscriptionToken stays
        /// null until the subscribe call completes.
        /// </summary>
        private async void SubscribeOnGameManias()
        {
            Log.Info("Subscribe on Game Mania messages");

            _subscriptionToken = await _messagingService.Messenger.Subscribe<GameManiaAsyncResponse>(
                GameManiasUpdatedMessage, OnGameManiasReceived);
        }

        private void SubscribeOnExpirationCheck()
        {
            // The timer is held stopped while its handler is attached and is started afterwards.
            _expirationTimer = new GameTimer(0f, RefreshIntervalMs);
            _expirationTimer.Stop();
            _expirationTimer.Elapsed += CheckGameManiaForExpiration;
            _expirationTimer.Start();
        }

        private Task OnGameManiasReceived(GameManiaMessenger response)
        {
            var gameManiaData = response.Payload;
            // Missing lists become the shared empty array, and resetState makes the repository
            // clear everything before adding.
            var gmToAdd = gameManiaData.opened ?? GameManiaRepository.EmptyGameManiaList;
            var gmToRemove = gameManiaData.closed ?? GameManiaRepository.EmptyGameManiaList;
            _gameMania.UpdateGameManias(gmToAdd, gmToRemove, gameManiaData.resetState);

            // The handler's work is synchronous, so it returns a completed task.
            return TaskUtils.CompletedTask;
        }

        private void CheckGameManiaForExpiration()
        {
            // Collects expired models, not ids, across all machines, each checked against the
            // current UTC time. Example: machines 3 [A expired, B] and 7 [C expired] give [A, C];
            // removing them leaves machine 3 with [B] and drops key 7.
            var expiredMachineIds = GameManiaRepository.EmptyGameManiaList;
            foreach (var pair in _gameMania.GameManias)
            {
                var expired = pair.Value.Where(gm => gm.Expiration < DateTime.UtcNow);
                // ToArray runs inside the loop, so the expiry test happens while the dictionary is
                // being enumerated.
                expiredMachineIds = expiredMachineIds.Concat(expired.ToArray()).ToArray();
            }

            if (expiredMachineIds.Length > 0)
            {
                Log.Info($"{expiredMachineIds.Length} Game Manias expired");
                _gameMania.UpdateGameManias(GameManiaRepository.EmptyGameManiaList, expiredMachineIds);
            }
        }

    }
}
