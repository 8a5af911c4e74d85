/*
 * Connects the ShinyWand service to the event bus on the "SM.ShinyWand" channel. OnInitialize
 * subscribes two handlers. GetUserState is answered from the service's status and cached user
 * state. OpenShinyWand runs the apply-screen controller inside the view context named in the
 * request. The service's UserStateUpdated event is also relayed to the bus as a UserStateUpdated
 * message. The bus subscriptions are kept in one array and released together in OnDispose.
 */
using System;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using EventBus.Serializable;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.ShinyWand.Service;
using XLog;
using BRITEVEX.ShinyWand.Contracts;
using BRITEVEX.ShinyWand.Controller.ApplyScreen;
using BRITEVEX.ShinyWand.View;

namespace BRITEVEX.ShinyWand.Controller
{
    public class ShinyWandCommunicationController : ControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ShinyWandCommunicationController));
        
        private readonly IEventBusService _eventBus;
        /// <summary>
        /// Holds the injected IShinyWandService; its UserState property is the source of both
        /// contracts this class builds.
        /// </summary>
        private readonly IShinyWandService _auctionsService;
        private readonly IControllerRunner _controllerRunner;
        private readonly IViewContextProvider _viewContextProvider;

        /// <summary>
        /// Null until OnInitialize runs, which is why OnDispose uses a null-conditional call.
        /// </summary>
        private IDisposable[] _subscriptions;

        public ShinyWandCommunicationController(IEventBusService eventBus, IShinyWandService shinyWandService, IControllerRunner controllerRunner, IViewContextProvider viewContextProvider)
        {
            _eventBus = eventBus;
            _auctionsService = shinyWandService;
            _controllerRunner = controllerRunner;
            _viewContextProvider = viewContextProvider;
        }

        protected override void OnInitialize()
        { 
            _subscriptions = new[] 
            { 
                _eventBus.SubscribeRequestWithoutParam<ShinyWandUserState>("SM.ShinyWand", "GetUserState", OnGetUserState),
                _eventBus.SubscribeRequestWithoutResponse<OpenShinyWandRequest>("SM.ShinyWand", "OpenShinyWand", OnOpenShinyWandRequested),
            };

            _auctionsService.UserStateUpdated += OnUserStateUpdated;
        }

        /// <summary>
        /// Ignores the model argument and rereads _auctionsService.UserState. Status is left unset
        /// here, so subscribers receive its default value. Expiration travels as its Ticks count (a
        /// long) rather than as the original value.
        /// </summary>
        private void OnUserStateUpdated(Api.Model.ShinyWandUserStateModel model)
        {
            var userState = _auctionsService.UserState;
            
            var contract = new ShinyWandUserState
            {
                Amount = userState.Amount,
                Expiration = userState.Expiration.Ticks
            };

            _eventBus.SerializeAndPublish("SM.ShinyWand", "UserStateUpdated", contract);
        }

        protected override void OnStart()
        {
        }

        /// <summary>
        /// Awaits the status call before reading UserState, so Amount and Expiration reflect
        /// whatever the status call left in the service. The enum status is sent as its int value.
        /// The token source parameter is not used.
        /// </summary>
        private async Task<ShinyWandUserState> OnGetUserState(System.Threading.CancellationTokenSource token)
        {
            var status = await _auctionsService.GetShinyWandStatus();
            var userState = _auctionsService.UserState;
            
            return new ShinyWandUserState
            {
                Amount = userState.Amount,
                Expiration = userState.Expiration.Ticks,
                Status = (int)status,
            };
        }

        private async Task OnOpenShinyWandRequested(OpenShinyWandRequest request, System.Threading.CancellationTokenSource cts)
        {
            if (_viewContextProvider.TryGet(request.ViewContextId, out var viewContext))
            {
                // Linking the request's token with DisposeToken cancels the apply screen when
                // either the caller cancels or this controller is disposed.
                var linkedToken = System.Threading.CancellationTokenSource.CreateLinkedTokenSource(cts.Token, DisposeToken).Token;
                // Runs the apply screen with an empty albums-info model plus the request's album
                // and set ids. The ShinyWandResult it produces is awaited but not returned to the
                // caller.
                await _controllerRunner.Run<ShinyWandApplyScreenController, ShinyWandResult>
                (
                    this,
                    x => x.WithData(Api.Model.ShinyWandAlbumsInfoModel.Empty, request.AlbumId, request.SetId),
                    null,
                    viewContext,
                    linkedToken
                );
            }
            else
            {
                // An unknown view context id is only logged; the request still completes normally
                // from the bus's side.
                Log.Error($"Can't open Shiny Wand. Provided view context \"{request.ViewContextId}\" not exist!");
            }
        }

        protected override void OnStop()
        { 
        }

        protected override void OnDispose()
        {
            _subscriptions?.DisposeAll();
        }
    }
}
