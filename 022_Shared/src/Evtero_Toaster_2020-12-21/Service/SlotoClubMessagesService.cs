/*
 * Subscribes to "SLOTO_CLUB_MESSAGE" messenger messages and forwards each payload that passes the
 * model builder's check into the game session's current club model repository. Initialize starts
 * the subscription. Dispose releases the token and clears it, so a later Initialize can subscribe
 * again.
 */
using System;
using System.Threading.Tasks;
using Core;
using Messaging;
using Evtero;
using Evtero.Ext;
using Nito.AsyncEx;
using BRITEVEX.Messaging;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.SlotoClub.Model;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using XLog;

namespace BRITEVEX.Shared.SlotoClub.Service
{
    public class SlotoClubMessagesService : ISlotoClubMessagesService, IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("SlotoClubMessagesService", null);
        private const string ProgressChangedMessageType = "SLOTO_CLUB_MESSAGE";
        private readonly IRenvatraMessagingService _messagingService;
        private readonly GameSession _gameSession;
        private readonly SlotoClubModelBuilder _modelBuilder;

        private IDisposable[] _subscriptionTokens;

        public SlotoClubMessagesService(IRenvatraMessagingService messagingService, GameSession gameSession, SlotoClubModelBuilder modelBuilder)
        {
            _messagingService = messagingService;
            _gameSession = gameSession;
            _modelBuilder = modelBuilder;
        }

        public void Initialize()
        {
            Log.Info("Initialize SlotoClubMessagesService");
            SubscribeSlotoClubMessages();
        }

        /// <summary>
        /// This is async void, so Initialize returns before the subscription exists. The token
        /// array is set only after Subscribe completes, and exceptions from Subscribe do not reach
        /// Initialize's caller.
        /// </summary>
        private async void SubscribeSlotoClubMessages()
        {
            // Once the token array is set, further Initialize calls return here and add no second
            // handler.
            if (_subscriptionTokens != null)
                return;
            
            Log.Info("Subsribe on Sloto club Messages");
            var subscriptionTokenSlotoClub = await _messagingService.Messenger.Subscribe<SlotoClubProgressMessage>(ProgressChangedMessageType, OnProgressUpdateMessage);

            _subscriptionTokens = new[]
            {
                subscriptionTokenSlotoClub
            };
        }

        private Task OnProgressUpdateMessage(Message<SlotoClubProgressMessage> slotoClubProgressMessage)
        {
            // The repository is read from the session each time a message arrives, not cached, so
            // updates always go to whichever repository the session holds at that moment.
            var slotoClubModelRepository = _gameSession.SlotoClubModelRepository;
            var progressMessage = slotoClubProgressMessage.Payload;
            if (_modelBuilder.IsSlotoClubMessageDtoCorrect(progressMessage))
            {
                slotoClubModelRepository.UpdateMessageQueue(progressMessage);
            }

            // All the work is synchronous, so the handler returns an already completed task.
            return Task.FromResult(Unit.Nothing);
        }

        /// <summary>
        /// Clearing the field after disposing makes a second Dispose a no-op and lets
        /// SubscribeSlotoClubMessages subscribe again.
        /// </summary>
        public void Dispose()
        {
            if (_subscriptionTokens != null)
            {
                _subscriptionTokens.DisposeAll();
                _subscriptionTokens = null;
            }
        }
    }
}
