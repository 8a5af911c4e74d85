/*
 * Shows the mega win popup after a spin. HandleEvent skips free spins and Normal wins, then passes
 * the win type, the amount from GetWinAmount and the CanShare result to ShowPopup.
 * ShowPopupInternal builds a MegaWinController through the controller factory and the loading
 * overlay. The overload that takes share tokens parks them in _shareTokens only for the length of
 * its inner ShowPopup call. CanShare allows sharing only when no in-a-row popup claims an icon for
 * the same response.
 */
using System.Threading.Tasks;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Popups.MegaWin;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using InvisibleOverlayFactory = BRITEVEX.CommonViews.Overlays.InvisibleOverlayFactory;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups
{
    public class MegaWinPopupComponent : SlotComponentBase, IEventHandler
    {
        private readonly ComponentFactory _componentFactory;
        private readonly ControllerFactory _controllerFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        /// <summary>
        /// Non-null only while the share-token overload of ShowPopup is on the stack; at every
        /// other time it is null.
        /// </summary>
        private BRITEVEX.GameSharing.API.Model.ShareTokenProvider _shareTokens;

        public MegaWinPopupComponent(ComponentFactory componentFactory, ControllerFactory controllerFactory,
            InvisibleOverlayFactory loadingOverlayFactory)
        {
            _componentFactory = componentFactory;
            _controllerFactory = controllerFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
        }

        /// <summary>
        /// Returning a completed task for free spins and Normal wins means no controller is created
        /// for those spins.
        /// </summary>
        public virtual Task HandleEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            if (GameEnvironment.SlotState.IsFreespins)
            {
                return TaskUtils.CompletedTask;
            }

            if (current.WinType == WinType.Normal)
            {
                return TaskUtils.CompletedTask;
            }

            return ShowPopup(current.WinType, GetWinAmount(current), CanShare(current));
        }

        /// <summary>
        /// Override point for subclasses that need a different amount than the response's
        /// WinAmount.
        /// </summary>
        protected virtual double GetWinAmount(SpinResponseEx current)
        {
            return current.WinAmount;
        }

        public virtual Task ShowPopup(WinType winType, double winAmount, bool canShare = false,
            IViewContext viewContext = null)
        {
            if (winType == WinType.Normal)
            {
                return TaskUtils.CompletedTask;
            }

            // _shareTokens is read here synchronously, so a caller coming through the share-token
            // overload has its tokens captured before that overload's finally block clears the
            // field.
            return ShowPopupInternal(winType, winAmount, canShare, _shareTokens, viewContext);
        }

        protected virtual Task ShowPopupInternal(WinType winType, double winAmount, bool canShare,
            BRITEVEX.GameSharing.API.Model.ShareTokenProvider shareTokens, IViewContext viewContext = null)
        {
            // The lambda copies the win type, amount, share flag, game id and tokens onto the
            // controller. The controller uses the component's own ViewContext when the caller
            // passes none.
            return this.CreateAndAddController<MegaWinController, Evtero.Unit>(_controllerFactory,
                _loadingOverlayFactory, c =>
                {
                    c.WinType = winType;
                    c.Amount = winAmount;
                    c.Share = canShare;
                    c.GameId = GameId;
                    c.ShareTokens = shareTokens;
                },
                viewContext: viewContext ?? ViewContext
            );
        }

        public Task ShowPopup(WinType winType, double winAmount, bool canShare,
            BRITEVEX.GameSharing.API.Model.ShareTokenProvider shareTokens, IViewContext viewContext = null)
        {
            // A BigWin share token that is non-empty enables sharing even if the caller passed
            // canShare as false.
            var hasShareToken = shareTokens != null &&
                !string.IsNullOrEmpty(shareTokens.GetShareTokenForEvent(BRITEVEX.Sharing.API.Model.SharingEvent.BigWin));

            // Stashing the tokens in the field lets the virtual ShowPopup chain pass them on
            // without changing its signature. The finally block resets the field once the call
            // returns its task, even if that call throws.
            _shareTokens = shareTokens;
            try
            {
                return ShowPopup(winType, winAmount, canShare || hasShareToken, viewContext);
            }
            finally
            {
                _shareTokens = null;
            }
        }

        private BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups.IXInRowPopupComponentFactory _xInRowPopupFactory;

        public void SetXInRowPopupFactory(BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups.IXInRowPopupComponentFactory factory)
        {
            _xInRowPopupFactory = factory;
        }

        /// <summary>
        /// When an in-a-row factory has been set, it takes priority. Sharing is allowed if the
        /// factory creates no component, or if the component reports PopupIconInfo.Empty for this
        /// response.
        /// </summary>
        protected virtual bool CanShare(SpinResponseEx response)
        {
            if (_xInRowPopupFactory != null)
            {
                var xInRowPopupComponent = _xInRowPopupFactory.Create(_componentFactory);
                return xInRowPopupComponent == null ||
                    xInRowPopupComponent.GetIconId(response) == BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups.XInRowPopupComponentBase.PopupIconInfo.Empty;
            }

            // Without that factory, a registered FiveInRowPopupComponent decides instead: an icon
            // id of -1 means no five-in-row icon, so sharing is allowed. With neither source,
            // sharing is always allowed.
            var key = _componentFactory.IsRegistered<FiveInRowPopupComponent>();
            if (key)
            {
                var fiveInRowPopupComponent = _componentFactory.Create<FiveInRowPopupComponent>();
                return fiveInRowPopupComponent.GetIconId(response) == -1;
            }

            return true;
        }
    }
}
