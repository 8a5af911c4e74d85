/*
 * Shows the celebration popup after a big or mega win, then runs the rate-us flow and may fire a
 * gift-sending trigger. OnInitialize creates the Animator and falls back to
 * DefaultMegaWinPopupFactory. When WinType is not None, OnStart requests the MegaWinPopup package,
 * shows the popup only if that request succeeded, and then hosts a RateUsController. ShowPopup
 * maps the win type to a factory method and routes V3 hosts through ShowPopupV3. Both paths count
 * the displayed amount up with the shared Animator and dispose a popup that was created but never
 * taken by the show call.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext.Utils;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI.Popups.MegaWin;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views.Overlays;
using InvisibleOverlayFactory = BRITEVEX.CommonViews.Overlays.InvisibleOverlayFactory;
using BRITEVEX.Shared.Gifts;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.RateUs;

namespace BRITEVEX.Machines.Controllers.Popups.MegaWin
{
    public class MegaWinController : BRITEVEX.Shared.UIControllerWithResultBase, ICommandFactoryAware
    {
        private readonly Game _game;
        private readonly ControllerFactory _controllerFactory;
        private readonly ICommandFactory _commandFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly RenvatraAnalytics _analytics;
        private Animator _animator;
        /// <summary>
        /// Forces the share variant of the mega-win popup even when there is no share token.
        /// </summary>
        public bool Share;
        public double Amount;
        public WinType WinType;
        /// <summary>
        /// Optional. When it is left null, OnInitialize substitutes a default factory built on the
        /// base class's UI factory.
        /// </summary>
        public IMegaWinPopupFactory PopupFactory;
        public int GameId;
        /// <summary>
        /// Optional. When it is set and holds a non-empty BigWin token, a mega win uses the share
        /// popup.
        /// </summary>
        public BRITEVEX.GameSharing.API.Model.ShareTokenProvider ShareTokens;

        public MegaWinController(Game game, UIFactory uiFactory, ControllerFactory controllerFactory, IOverlayFactory overlayFactory, ICommandFactory commandFactory, InvisibleOverlayFactory loadingOverlayFactory, RenvatraAnalytics analytics)
            : base(uiFactory, overlayFactory)
        {
            _game = game;
            _controllerFactory = controllerFactory;
            _commandFactory = commandFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _analytics = analytics;
        }

        public override bool HasFastInitialization
        {
            get
            {
                return true;
            }
        }

        public ICommandFactory CommandFactory
        {
            get
            {
                return _commandFactory;
            }
        }

        protected override void OnInitialize()
        {
            _animator = new Animator(_game);
            PopupFactory = PopupFactory ?? new DefaultMegaWinPopupFactory(_uiFactory);
        }

        protected override async void OnStart()
        {
            // With WinType None the controller completes at once, without showing anything or
            // asking for a rating.
            if (WinType != WinType.None)
            {
                var ensureResult = await _commandFactory
                    .Get<RequestPackageCommand>()
                    .For<MegaWinPopup>()
                    .Execute(StopToken, ViewContext);

                // If the package request fails, the popup is skipped but the rate-us step still
                // runs.
                if (ensureResult)
                {
                    await ShowPopup(WinType, Amount);
                }

                var result = await this.CreateAndAddController<RateUsController, bool>(_controllerFactory, _overlayFactory);

                // The gift trigger fires only when rate-us completed with false and this
                // controller is still alive after the awaits.
                if (result.IsCompleted && result.Result == false && IsControllerAlive)
                {
                    await _commandFactory.Get<SendGiftsTriggerCommand>().Execute(this, SendGiftsTrigger.BigWin);
                }
            }

            Complete(Unit.Nothing);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            _animator.Dispose();
        }

        private async Task ShowPopup(WinType type, double amount)
        {
            var createPopupFunc = default(Func<MegaWinPopupBase>);

            // Any type not listed here leaves createPopupFunc null, so no popup is shown.
            switch (type)
            {
                case WinType.BigWin:
                    createPopupFunc = () => PopupFactory.CreateBigWinPopup();
                    break;
                case WinType.BigWinAndDust:
                    createPopupFunc = () => PopupFactory.CreateBigWinWithDustPopup();
                    break;
                case WinType.MegaWin:
                    // Example: with Share false and a non-empty BigWin token, the share popup is
                    // still chosen. Only when both are absent is the plain mega-win popup used.
                    if (Share == false && HasShareToken() == false)
                    {
                        createPopupFunc = () => PopupFactory.CreateMegaWinPopup();
                    }
                    else
                    {
                        createPopupFunc = () => PopupFactory.CreateMegaWinWithSharePopup();
                        _analytics.TrackUI("/sharing/mega-win/");
                    }
                    break;
            }

            if (createPopupFunc != null)
            {
                // The popup is created up front so its type can be checked. A V3 host is shown
                // through its inner popup instead.
                var created = createPopupFunc();
                var host = created as BRITEVEX.Machines.UI.Popups.MegaWin.V3.MegaWinPopupHost;
                if (host != null)
                {
                    await ShowPopupV3(host.Popup, amount);
                    return;
                }

                var createFunc = new Func<Popup<MegaWinResult>>(delegate
                    {
                        // The first call reuses the pre-created popup and clears created so it
                        // isn't disposed below. Any further call builds a fresh popup.
                        var popup = created ?? createPopupFunc();
                        created = null;
                        // Drives SetWinAmount from 0 up to amount with linear interpolation,
                        // passing 2500 as the animation length.
                        _animator.Animate(2500, 0d, amount, (v) =>
                            {
                                popup.SetWinAmount(v);
                            }, MathHelper.LinearInterpolation);

                        return popup;
                    });

                var result = await this.CreateAndShowPopup(_loadingOverlayFactory, createFunc);
                // Still non-null means the show call never invoked createFunc, so the unused popup
                // is released here.
                if (created != null)
                {
                    created.Dispose();
                }

                if (result.IsCompleted && result.Result == MegaWinResult.CloseAndShare)
                {
                    // This path builds the sharing without GameId, whereas ShowPopupV3 passes it.
                    DispatchBubblingEvent(new GiftSharingEvent(new MegaWinSharing(amount)));
                    _analytics.TrackUI("/sharing/mega-win/share/");
                }
            }
        }

        private bool HasShareToken()
        {
            return ShareTokens != null &&
                !string.IsNullOrEmpty(ShareTokens.GetShareTokenForEvent(BRITEVEX.Sharing.API.Model.SharingEvent.BigWin));
        }

        private async Task ShowPopupV3(BRITEVEX.Machines.UI.Popups.MegaWin.V3.MegaWinPopupBase popup, double amount)
        {
            // Records whether the show call took the popup. If it didn't, this method still owns
            // the popup and disposes it.
            var taken = false;
            var result = await BRITEVEX.AutofacExtensions.Controllers.SharedOverlayPopupExtensions.CreateAndShowPopup(this,
                _loadingOverlayFactory,
                () =>
                {
                    taken = true;
                    _animator.Animate(2500, 0d, amount, (v) =>
                        {
                            popup.SetWinAmount(v);
                        }, MathHelper.LinearInterpolation);

                    return popup;
                },
                ViewContext);

            if (!taken)
            {
                popup.Dispose();
            }

            if (result.IsCompleted && result.Result == MegaWinResult.CloseAndShare)
            {
                DispatchBubblingEvent(new GiftSharingEvent(new MegaWinSharing(amount, GameId)));
                _analytics.TrackUI("/sharing/mega-win/share/");
            }
        }
    }
}
