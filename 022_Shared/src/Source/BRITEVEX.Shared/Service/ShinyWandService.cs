/*
 * Keeps a client-side copy of the user's shiny wand state and album info, filling it from API
 * calls and from three messenger subscriptions. The constructor starts the subscriptions; incoming
 * user-state and expiration payloads go through the builder into models that replace the cached
 * state and raise events. GetInfo, GetAlbumsInfo and ApplyCard call the API through
 * RequestProgressSafe, and non-empty results overwrite UserState and Status. Every UserState
 * change that carries a positive Amount passes the state's Expiration to the inherited
 * SetupExpirationTask. A cards-received message resets Status to Unknown, so the next
 * GetShinyWandStatus call fetches album info again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Utils;
using Messaging;
using Evtero.Ext;
using SYDENOR.Common;
using SYDENOR.Common.Time;
using SYDENOR.Common.Utils;
using SYDENOR.Common.Utils.Expiration;
using BRITEVEX.Messaging;
using BRITEVEX.ShinyWand.Api;
using BRITEVEX.ShinyWand.Api.Builder;
using BRITEVEX.ShinyWand.Api.Communication.Request;
using BRITEVEX.ShinyWand.Api.Model;
using BRITEVEX.ShinyWand.Api.Model.Dto;
using static XLog.LogManager;

namespace BRITEVEX.ShinyWand.Service
{
    public class ShinyWandService : SetupExpiration<ShinyWandUserStateModel>, IShinyWandService
    {
        public const string ShinyWandMessage = "shiny.wand";
        public const string ShinyWandExpiredMessage = "shiny.wand.expired";
        public const string CardsReceivedServiceMessageName = "collectibles.storage.cardsReceived";

        /// <summary>
        /// Passed to the base constructor together with the delay wrapper.
        /// </summary>
        private const int AdditionalDelayMs = 1000;
        
        private static readonly XLog.Logger Log = Default.GetLogger(nameof(ShinyWandService));

        private readonly IExecutionStrategies _executionStrategies;
        private readonly IRenvatraMessagingService _messagingService;
        private readonly ShinyWandApi _api;
        private readonly ShinyWandBuilder _builder;
        /// <summary>
        /// Stays null until all three subscriptions in SubscribeForUpdates have completed.
        /// </summary>
        private IDisposable[] _subscriptionTokens;
        /// <summary>
        /// Holds the in-flight GetInfo request so concurrent RefreshInfo callers share one call; it
        /// is reset to null when that request completes.
        /// </summary>
        private Task<ShinyWandUserStateModel> _infoTask;

        private ShinyWandUserStateModel _userState = ShinyWandAlbumsInfoModel.Empty;
        private ShinyWandStatus _status = ShinyWandStatus.Unknown;
        private ShinyWandExpiredModel _expired = ShinyWandExpiredModel.Empty;

        /// <summary>
        /// Each event starts with an empty handler, so it can be raised without a null check.
        /// </summary>
        public event Action<ShinyWandUserStateModel> UserStateUpdated = a => { };
        public event Action<ShinyWandUserStateModel> WandsAdded = a => { };
        public event Action<ShinyWandExpiredModel> WandsExpired = a => { };

        public ShinyWandService(
            IExecutionStrategies executionStrategies,
            IRenvatraMessagingService messagingService,
            ShinyWandApi api,
            IDelayWrapper delayWrapper,
            ShinyWandBuilder builder) : base(AdditionalDelayMs, delayWrapper)
        {
            _executionStrategies = executionStrategies;
            _messagingService = messagingService;
            _api = api;
            _builder = builder;
            // Fire-and-forget: the constructor returns before the subscriptions finish.
            SubscribeForUpdates();
        }

        /// <summary>
        /// Each read starts or joins a RefreshInfo request rather than returning a cached task.
        /// </summary>
        protected override Task<ShinyWandUserStateModel> SchedulerTask => RefreshInfo();

        public ShinyWandUserStateModel UserState
        {
            get => _userState;
            private set
            {
                // Assigning an equal value does nothing, so handlers and expiration rescheduling
                // run only on real changes.
                if (_userState != value)
                {
                    _userState = value;
                    UpdateExpirationTask();
                    UserStateUpdated(_userState);
                }
            }
        }

        /// <summary>
        /// Rebuilt from the cached state on each read.
        /// </summary>
        public ShinyWandAlbumsInfoModel AlbumInfo => _builder.Build(_userState);

        public ShinyWandStatus Status
        {
            get => _status;
            set => _status = value;
        }

        public ShinyWandExpiredModel Expired => _expired;

        /// <summary>
        /// After each awaited Subscribe, DisposeToken is checked; if disposal began meanwhile, the
        /// tokens gathered so far are disposed.
        /// </summary>
        private async void SubscribeForUpdates()
        {
            Log.Info("Subscribe for UserState Messenger");

            var subscriptionTokens = new List<IDisposable>();

            var token1 =
                await _messagingService.Messenger.Subscribe<ShinyWandUserStateDto>(
                    ShinyWandMessage,
                    OnMessagesReceived,
                    null,
                    MessageReplayMode.WithoutLastMessage
                );

            subscriptionTokens.Add(token1);

            if (DisposeToken.IsCancellationRequested)
            {
                subscriptionTokens.DisposeAll();
                return;
            }

            var token2 =
                await _messagingService.Messenger.Subscribe<ShinyWandExpiredDto>(
                    ShinyWandExpiredMessage,
                    OnMessagesExpired,
                    null,
                    MessageReplayMode.WithoutLastMessage
                );

            subscriptionTokens.Add(token2);

            if (DisposeToken.IsCancellationRequested)
            {
                subscriptionTokens.DisposeAll();
                return;
            }

            var token3 =
                await _messagingService.Messenger.Subscribe<ShinyWandCardsReceivedDto>(
                    CardsReceivedServiceMessageName,
                    OnMessagesCardsReceived,
                    null,
                    MessageReplayMode.LastMessage);

            subscriptionTokens.Add(token3);

            if (DisposeToken.IsCancellationRequested)
            {
                subscriptionTokens.DisposeAll();
            }

            _subscriptionTokens = subscriptionTokens.ToArray();
        }

        private Task OnMessagesReceived(Message<ShinyWandUserStateDto> message)
        {
            var data = message.Payload;

            Log.Info($"UserState message data update: {data}");

            if (data != null)
            {
                var model = _builder.Build(data);

                // Payloads that build to the Empty model are ignored, so neither UserState nor
                // WandsAdded changes.
                if (model != ShinyWandAlbumsInfoModel.Empty)
                {
                    UserState = model;
                    // Raised after the UserState setter, so UserStateUpdated fires first if the
                    // state changed.
                    WandsAdded(model);
                }
            }

            return TaskUtils.CompletedTask;
        }

        private Task OnMessagesExpired(Message<ShinyWandExpiredDto> message)
        {
            var data = message.Payload;

            if (data != null)
            {
                var model = _builder.Build(data);

                if (model != ShinyWandExpiredModel.Empty)
                {
                    _expired = model;
                    WandsExpired(_expired);
                }
            }

            return TaskUtils.CompletedTask;
        }

        private Task OnMessagesCardsReceived(Message<ShinyWandCardsReceivedDto> message)
        {
            // Clearing the status makes the next GetShinyWandStatus call fetch album info again.
            Status = ShinyWandStatus.Unknown;
            return TaskUtils.CompletedTask;
        }

        public async Task<ShinyWandUserStateModel> GetInfo()
        {
            Log.Info("GetInfo");

            // The API is called only while nothing has been loaded; later calls return the cached
            // state.
            if (UserState == ShinyWandAlbumsInfoModel.Empty)
            {
                await RefreshInfo();
                // The UserState setter has already rescheduled expiration on a change; this call
                // also covers a refresh that built an equal or Empty model.
                UpdateExpirationTask();
            }
            
            return UserState;
        }

        public async Task<ShinyWandAlbumsInfoModel> GetAlbumsInfo()
        {
            Log.Info("GetAlbumsInfo");

            var dto = await RequestProgressSafe(() => _api.GetAlbumsInfo());

            return BuildAlbumsInfoModel(dto);
        }

        public async Task<ShinyWandStatus> GetShinyWandStatus()
        {
            // If GetAlbumsInfo builds an Empty model, Status is not set and this still returns
            // Unknown.
            if (Status == ShinyWandStatus.Unknown)
            {
                await GetAlbumsInfo();
            }
            return Status;
        }

        public async Task<ShinyWandAlbumsInfoModel> ApplyCard(int albumId, int cardId)
        {
            Log.Info("ApplyCard");
            var dto = await RequestProgressSafe(() => _api.ApplyCard(albumId, cardId));
            
            return BuildAlbumsInfoModel(dto);
        }

        private ShinyWandAlbumsInfoModel BuildAlbumsInfoModel(ShinyWandAlbumsInfoDto dto)
        {
            var model = _builder.Build(dto);
            // Empty results leave both Status and UserState untouched, but the Empty model is
            // still returned to the caller.
            if (model != ShinyWandAlbumsInfoModel.Empty)
            {
                // Status is set before UserState so UserStateUpdated handlers already see the new
                // status.
                Status = model.Status;
                UserState = model;
            }
            return model;
        }

        public Task<ShinyWandUserStateModel> RefreshInfo()
        {
            var task = _infoTask;
            // Example: two callers arriving before the first response both receive the same task;
            // a caller after completion starts a new request.
            if (task == null)
            {
                task = SendUserStateRequest(() => _api.GetInfo());
                _infoTask = task;
                task.Then(() => { _infoTask = null; });
            }
            return task;
        }

        protected override void ProcessData(ShinyWandUserStateModel model)
        {
            // Empty models are skipped so earlier state is not cleared.
            if (model != ShinyWandAlbumsInfoModel.Empty)
            {
                UserState = model;
            }
        }

        private void UpdateExpirationTask()
        {
            // With Amount 0, the earlier expiration schedule is left as it is.
            if (UserState.Amount > 0)
            {
                SetupExpirationTask(_userState.Expiration);
            }
        }

        private async Task<ShinyWandUserStateModel> SendUserStateRequest(Func<Task<ShinyWandUserStateDto>> request)
        {
            var dto = await RequestProgressSafe(request);

            var model = _builder.Build(dto);

            if (model != ShinyWandAlbumsInfoModel.Empty)
            {
                UserState = model;
            }

            return model;
        }

        /// <summary>
        /// Wraps the call with ReturnOnRecoverableException, supplying default(T) as the fallback
        /// value.
        /// </summary>
        private Task<T> RequestProgressSafe<T>(Func<Task<T>> request) =>
            Exec.AsyncBlock(request)
                .With(it => _executionStrategies.ReturnOnRecoverableException(it, default(T)))
                .Build();

        public override void Dispose()
        {
            // Disposes the messenger subscriptions before the base class cleanup.
            _subscriptionTokens.DisposeAll();
            base.Dispose();
        }
    }
}
