/*
 * Listens on the event bus for share-gift requests and runs a share command for each one. The
 * subscription is made when the controller initializes and is kept in a list that is disposed and
 * emptied when the controller is disposed. Start and stop do nothing.
 */
using System;
using System.Collections.Generic;
using Evtero.Ext;
using EventBus;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Gifts.API.Sharing;
using BRITEVEX.Shared.Gifts.Command;
using BRITEVEX.Shared.Gifts.Model.Sharings;

namespace BRITEVEX.Shared.Gifts.Controller
{
    public class ShareGiftController : ControllerBase
    {
        #region Fields

        private readonly IEventBusService _busService;
        private readonly ICommandFactory _cmdFactory;
        private readonly List<IDisposable> _disposables = new List<IDisposable>();

        #endregion

        #region Constructors

        public ShareGiftController(IEventBusService busService, ICommandFactory cmdFactory)
        {
            _busService = busService;
            _cmdFactory = cmdFactory;
        }

        #endregion

        #region Methods override

        protected override void OnInitialize()
        {
            // Events named ShareGift on the SM.Arena:Gifts channel reach OnShareRequested with a
            // SharingBase payload, such as the sharing models in this module.
            var disposable = _busService.Subscribe<SharingBase>(
                channelName: "SM.Arena:Gifts",
                eventName: "ShareGift",
                handler: OnShareRequested);

            _disposables.Add(disposable);
        }

        protected override void OnStart()
        { }

        protected override void OnStop()
        { }

        protected override void OnDispose()
        {
            // Clearing after disposing leaves nothing for a repeated dispose to act on.
            _disposables.DisposeAll();
            _disposables.Clear();
        }

        #endregion

        #region Methods private

        private async void OnShareRequested(SharingBase sharingInfo)
        {
            // A command is requested from the factory for every request, and the controller passes
            // itself as the first argument.
            var cmd = _cmdFactory.Get<ShareGiftCommand>();
            await cmd.Execute(this, sharingInfo);
        }

        #endregion
    }
}
