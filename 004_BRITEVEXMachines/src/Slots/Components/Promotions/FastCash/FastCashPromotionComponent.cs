/*
 * Separates a fast-cash promotion win from the normal spin payout and plays it back after the
 * reels stop. When the repository reports the promo as enabled, initialization builds the view,
 * registers the component with the slot-stop handler and sets per-reel cash values. Each incoming
 * spin response refreshes those values and, if there is a promo win, saves the response's win
 * type, downgrades it to Normal and subtracts the promo amount. OnSlotStop later adds the amount
 * back, shows the cash animation and, outside free spins, shows the mega-win popup with the saved
 * win type. The popup components and the icon model in this file swap in promo scenes and per-reel
 * cash icons.
 */
using System;
using System.Linq;
using Core.Controllers.Infra.Events;
using Evtero.Scene.V3;
using ReelsEngine.BaseGame.StateMachine.Logic;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.Components;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;

using System.Threading.Tasks;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Ext;
using ReelsEngine;
using BRITEVEX.Machines.Controllers.Commands;
using BRITEVEX.Machines.UI.Popups;
using EndFreeSpinPopup = BRITEVEX.Machines.UI.Popups.V3.EndFreeSpinPopup;
using StartFreeSpinPopup = BRITEVEX.Machines.UI.Popups.V3.StartFreeSpinPopup;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.Slots.Components.Promotions.FastCash
{
    internal class FastCashPromotionComponent : SlotComponentBase, IPromotionSlotStopHandler
    {
        private readonly FastCashPromotionRepository _repository;
        private readonly PromotionsSlotStopHandlerComponent _slotStopHandler;
        private readonly MegaWinPopupComponent _megaWinComponent;

        private FastCashPromotionView _view;
        /// <summary>
        /// Win type taken from the response before it is forced to Normal. It is only assigned when
        /// WinResult is positive, and OnSlotStop reads it under the same condition.
        /// </summary>
        private WinType _win;

        public FastCashPromotionComponent(PromotionsRepositoryComponent repositoryComponent,
            PromotionsSlotStopHandlerComponent slotStopHandler, MegaWinPopupComponent megaWinComponent)
        {
            this._slotStopHandler = slotStopHandler;
            this._megaWinComponent = megaWinComponent;
            // Only the repository is kept, not the repository component. Every later check reads
            // PromoEnabled, WinResult and the icon data from it.
            _repository = repositoryComponent.GetRepository<FastCashPromotionRepository>();
        }

        protected override void OnInitialize()
        {
            // With the promo disabled, _view stays null and the component is never registered.
            // SetCashValues dereferences _view, so every call to it must stay behind this guard or
            // the subscription made in OnStart.
            if (_repository.PromoEnabled)
            {
                _view = new FastCashPromotionView(GameEnvironment.ReelEngine, new FastCashPromotionValueFormatter());
                _slotStopHandler.AddHandler(this);
                SetCashValues();
            }
        }

        protected override void OnStart()
        {
            if (_repository.PromoEnabled)
            {
                // The subscription is made only when the promo is enabled. OnStop unsubscribes
                // unconditionally, and removing a handler that was never added leaves a C# event
                // unchanged.
                StateMachine.MakeRequest.ParamedEntered += MakeRequestOnParamedEntered;
            }
        }

        /// <summary>
        /// Runs when a new response enters the request state. For example, with WinAmount 500 and
        /// WinResult 200, the regular flow sees 300 and a Normal win type, and the original type is
        /// kept in _win for the stop phase.
        /// </summary>
        private void MakeRequestOnParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            SetCashValues();

            if (_repository.WinResult > 0)
            {
                _win = current.WinType;
                current.WinType = WinType.Normal;
                current.WinAmount -= _repository.WinResult;
            }
        }

        protected override void OnStop()
        {
            StateMachine.MakeRequest.ParamedEntered -= MakeRequestOnParamedEntered;
        }

        /// <summary>
        /// Called through the slot-stop handler once the reels stop. In the example above, the
        /// response's WinAmount goes from 300 back to 500 before the cash animation is awaited. The
        /// non-animated win event is dispatched first, the amount is restored second, and the
        /// mega-win popup comes last and receives the restored total.
        /// </summary>
        public async Task OnSlotStop()
        {
            if (_repository.WinResult > 0)
            {
                var response = StateMachine.Stop.CurrentResponse;
                Parent.DispatchDivingEvent(new WinAmountEvent(_repository.WinResult, animate:false));
                response.WinAmount += _repository.WinResult;

                await Scenes.ReelScene.StartActionAsync(_view.ShowCash(_repository.WinIcons));
                // During free spins, only the cash animation plays here and no mega-win popup is
                // shown.
                if (!GameEnvironment.SlotState.IsFreespins)
                {
                    await _megaWinComponent.ShowPopup(_win, response.WinAmount, false, response.ShareTokens, null);
                }
            }
        }

        /// <summary>
        /// Pushes the same per-reel value set to every promo icon in the view. An empty PromoIcons
        /// list leaves the view untouched.
        /// </summary>
        private void SetCashValues()
        {
            foreach (var icon in _repository.PromoIcons)
            {
                _view.SetCash(icon, _repository.ValuesPerReel);
            }
        }
    }

    /// <summary>
    /// Replaces the end-of-free-spins popup with the promo scene when the promo is enabled, filling
    /// it from the current response. Otherwise it falls back to the base popup.
    /// </summary>
    internal class FastCashPromotionEndFreeSpinPopupComponent : Slots.Components.PopupsComponents.V3.EndFreespinPopupComponent
    {
        private readonly FastCashPromotionRepository _repository;

        public FastCashPromotionEndFreeSpinPopupComponent(Slots.Components.PopupsComponents.EndFreespinPopupComponentHolder componentHolder, 
            PromotionsRepositoryComponent repositoryComponent)
            : base(componentHolder)
        {
            _repository = repositoryComponent.GetRepository<FastCashPromotionRepository>();
        }

        protected override PopupV3<Evtero.Unit> CreatePopup(SpinResponseEx current)
        {
            if (_repository.PromoEnabled)
            {
                return MachinesUIFactory.CreateAndInitialize<EndFreeSpinPopup>(
                      "slot/popups/promo/freespins.object", SceneVersion.One)
                      .WithTotalWin(current.FreeSpinsAmount)
                      .WithSpinsWin(current.TotalFreeSpins);
            }
            else
            {
                return base.CreatePopup(current);
            }
        }
    }

    /// <summary>
    /// Shows the promo start popup only for a fresh free-spins trigger. Additional free spins, as
    /// judged by IsAdditionalFreespins against the previous response, keep the base popup even
    /// while the promo is enabled.
    /// </summary>
    internal class FastCashPromotionStartFreeSpinPopupComponent : Slots.Components.PopupsComponents.V3.AdditionalStartFreespinPopupComponent
    {
        private readonly FastCashPromotionRepository _repository;

        public FastCashPromotionStartFreeSpinPopupComponent(SYDENOR.Common.View.IOverlayFactory loadingOverlayFactory, 
            PromotionsRepositoryComponent repositoryComponent) 
            : base(loadingOverlayFactory)
        {
            _repository = repositoryComponent.GetRepository<FastCashPromotionRepository>();
        }

        protected override PopupV3<Evtero.Unit> CreatePopup(SpinResponseEx current, SpinResponseEx previous)
        {
            if (_repository.PromoEnabled && !IsAdditionalFreespins(current, previous))
            {
                return MachinesUIFactory.CreateAndInitialize<StartFreeSpinPopup>(
                  "slot/popups/promo/start_freespins.object", SceneVersion.One)
                  .WithFreespinCount(current.FreeSpins.Count);
            }
            else
            {
                return base.CreatePopup(current, previous);
            }
        }
    }

    internal partial class FastCashPromotionIconModel : IconModelBase, IIconModel
    {
        /// <summary>
        /// Both patterns are formatted with a zero-based reel index, so reel 2 looks up
        /// "icon_cash_2" and "anim_cash_2".
        /// </summary>
        private const string CashIconPattern = "icon_cash_{0}";
        private const string CashAnimPattern = "anim_cash_{0}";

        /// <summary>
        /// Any icon index in this list is drawn with the reel's cash node instead of the base
        /// model's icon.
        /// </summary>
        private readonly int[] _promoIcons;
        private readonly IIconModel _baseModel;
        /// <summary>
        /// Both arrays are indexed by reel and sized to the column count. An entry stays null when
        /// the icon scene has no node for that reel.
        /// </summary>
        private readonly ReferenceNode[] _icons;
        private readonly ReferenceNode[] _anims;

        public FastCashPromotionIconModel(IIconModel baseModel, AbstractNode iconScene, Slots.Info.SlotParams slotParams,
            FastCashPromotionRepository repository)
        {
            _baseModel = baseModel;
            _promoIcons = repository.PromoIcons;

            _icons = GetIcons(iconScene, CashIconPattern, slotParams.SlotColumns, false);
            _anims = GetIcons(iconScene, CashAnimPattern, slotParams.SlotColumns, true);
        }

        public System.Collections.Generic.Dictionary<int, int> StaticIconsMapping { get { return _baseModel.StaticIconsMapping; } }

        public System.Collections.Generic.Dictionary<int, int> AnimatedIconsMapping { get { return _baseModel.AnimatedIconsMapping; } }

        public System.Collections.Generic.Dictionary<int, int> SoundsMapping { get { return _baseModel.SoundsMapping; } }

        /// <summary>
        /// Reports one icon more than the base model for every reel.
        /// </summary>
        public int IconCount(int reelIndex)
        {
            return _baseModel.IconCount(reelIndex) + 1;
        }

        /// <summary>
        /// Every promo index maps to the same node for a given reel, static or animated as
        /// requested. If that reel's node was missing from the scene, the result is null.
        /// </summary>
        public Evtero.Scene.V3.AbstractNode Icon(int reelIndex, int iconIndex, bool animated)
        {
            if (_promoIcons.Contains(iconIndex))
            {
                return (animated ? _anims : _icons)[reelIndex];
            }
            else
            {
                return SceneObjectNode.AsNode(_baseModel.Icon(reelIndex, iconIndex, animated));
            }
        }

        public Evtero.Scene.V3.SoundPlayerNode GetIconSound(int iconIndex)
        {
            return _baseModel.GetIconSound(iconIndex);
        }

        /// <summary>
        /// For 5 columns this searches the pattern with indices 0 to 4. Static nodes are cast to
        /// ContainerNode before wrapping, and animated nodes are wrapped with an empty animation
        /// name.
        /// </summary>
        private ReferenceNode[] GetIcons(AbstractNode iconScene, string iconPattern, int slotColumns, bool animated)
        {
            var icons = new ReferenceNode[slotColumns];

            for (int i = 0; i < slotColumns; i++)
            {
                var scene = iconScene.FindById(string.Format(iconPattern, i));
                if (scene != null)
                {
                    icons[i] = animated ? base.WrapIcon(scene, string.Empty) : base.WrapIcon((ContainerNode)scene);
                }
            }

            return icons;
        }
    }
}
