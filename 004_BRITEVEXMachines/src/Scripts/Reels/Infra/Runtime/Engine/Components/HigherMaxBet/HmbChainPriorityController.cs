/*
 * Chooses which Conditions flags must be present before the presenter is shown after a spin, based
 * on the current and previous spin responses. GetRequiredCondition sorts the spin into skip,
 * free-spin end, bonus end, respin end or plain spin end. CheckEventResult turns end-of-popup
 * events into the same flags. HandleEvent adds SpinEnd to the shared _conditions field whenever a
 * spin response arrives and then asks the base class to show. The protected virtual predicates and
 * condition getters are the hooks that game-specific subclasses override.
 */
using System;
using System.Threading.Tasks;
using Core.Controllers.Infra.Events;
using global::ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet
{
    public class HmbChainPriorityController : HmbPriorityController, IEventHandler
    {
        public HmbChainPriorityController(UIFactory uiFactory, CommandFactory commandFactory,
            IOverlayFactory loadingOverlayFactory, IRemoteAssetsHandler assetsHandler,
            Navigator navigator, IHmbTracker hmbTracker, HmbResourceComponent hmbResourceTracker) : base(uiFactory, commandFactory,
            loadingOverlayFactory, assetsHandler, navigator, hmbTracker, hmbResourceTracker)
        {
        }

        public async Task HandleEvent(Machines.Networking.Model.SpinResponseEx current,
            Machines.Networking.Model.SpinResponseEx previous)
        {
            // The flag is ORed in, so it builds up alongside any flags already set by
            // popup-complete events.
            _conditions |= Conditions.SpinEnd;

            // During autospins the show is awaited, so this handler finishes only after ActionShow
            // does. Otherwise OnActionShow is called without waiting.
            if (GameEnvironment.SlotState.IsAutospins)
            {
                await ActionShow();
            }
            else
            {
                OnActionShow();
            }
        }

        /// <summary>
        /// Each end-of-popup event type maps to one flag, and any other event yields Empty. The
        /// else-if chain means at most one flag is returned per event.
        /// </summary>
        protected override Conditions CheckEventResult(IEvent e)
        {
            var result =  Conditions.Empty;

            if (e is EndFreeSpinPopupCompleteEvent)
            {
                result  |= Conditions.FreeSpinEnd;
            }
            else if (e is EndBonusPopupCompleteEvent)
            {
                result |= Conditions.BonusEnd;
            }
            else if (e is EndRespinPopupCompleteEvent)
            {
                result |= Conditions.RespinEnd;
            }
            else if (e is EndSpinCustomPopupCompleteEvent)
            {
                result |= Conditions.CustomPopupEnd;                   
            }

            return result;
        }

        protected override Task CreateAndShow()
        {
            // Autospins pass 5000 to CreatePresenter and every other spin passes 20_000. The value
            // is stored nowhere else.
            var secondsDelay = GameEnvironment.SlotState.IsAutospins ? 5000 : 20_000;
            Presenter = CreatePresenter(secondsDelay);
            return Presenter.ShowResult();
        }

        protected override Conditions GetRequiredCondition()
        {
            // Both responses come from MakeRequest cast to ResponseState of SpinResponseEx. The
            // previous response can be null, which the predicates below check before using it.
            var cr = ((ResponseState<Machines.Networking.Model.SpinResponseEx>)GameEnvironment.GameStateMachine.MakeRequest).CurrentResponse;
            var pr = ((ResponseState<Machines.Networking.Model.SpinResponseEx>)GameEnvironment.GameStateMachine.MakeRequest).PreviousResponse;

            var result = Conditions.Empty;

            // Order matters, because the skip cases are tested before every end case. For example,
            // a response with IsScatter set returns Skip even while free spins are running.
            if (IsScatter(cr) || IsRespin(cr, pr) || IsFreeSpinsBegin(cr))
            {
                result = Conditions.Skip;
            }
            else if (GameEnvironment.SlotState.IsFreespins || IsFreeSpinsEnd(cr, pr))
            {
                result = GetFreeSpinConditions();
            }
            else if (IsBonusEnd(cr, pr))
            {
                result = Conditions.BonusEnd;
            }
            else if (IsRespinsEnd(cr, pr))
            {
                result = Conditions.RespinEnd;
            }
            else
            {
                result = GetEndSpinConditions();
            }

            return result;
        }

        protected virtual Conditions GetFreeSpinConditions()
        {
            return Conditions.SpinEnd | Conditions.FreeSpinEnd;
        }

        protected virtual Conditions GetEndSpinConditions()
        {
            return Conditions.SpinEnd;
        }

        protected virtual bool IsFreeSpinsEnd(Machines.Networking.Model.SpinResponseEx cr,
            Machines.Networking.Model.SpinResponseEx pr)
        {
            // Example: pr.FreeSpins.Count 1 and cr.FreeSpins.Count 0 with no bonus or scatter ends
            // free spins, unless the previous free spins were a gift.
            return !cr.IsBonus && !cr.IsScatter && cr.FreeSpins.Count == 0 && pr != null && pr.FreeSpins.Count > 0 && !pr.FreeSpins.IsGift;
        }
        
        private bool IsFreeSpinsBegin(Machines.Networking.Model.SpinResponseEx cr)
        {
            return !cr.IsBonus && !cr.IsScatter && cr.FreeSpins.IsBegin && cr.FreeSpins.Count > 0;
        }

        private bool IsBonusEnd(Machines.Networking.Model.SpinResponseEx cr, Machines.Networking.Model.SpinResponseEx pr)
        {
            // A null previous response counts as having no free spins. A bonus during or right
            // after free spins therefore does not reach this branch as a bonus end.
            return !cr.IsScatter && (pr == null || pr.FreeSpins.Count == 0) && cr.FreeSpins.Count == 0 && cr.IsBonus;
        }

        protected virtual bool IsRespinsEnd(Machines.Networking.Model.SpinResponseEx cr, Machines.Networking.Model.SpinResponseEx pr)
        {
            // Respins end when the count drops to zero, for example pr.RespinCount 1 then
            // cr.RespinCount 0.
            return !cr.IsScatter && !cr.IsBonus && pr != null && pr.RespinCount > 0 && cr.RespinCount == 0;
        }

        protected virtual bool IsRespin(Machines.Networking.Model.SpinResponseEx cr, Machines.Networking.Model.SpinResponseEx pr)
        {
            // Any remaining respin count makes the spin skip, whatever the previous response held.
            return cr.RespinCount > 0;
        }

        protected virtual bool IsScatter(Machines.Networking.Model.SpinResponseEx cr)
        {
            // Subclasses widen this check so that more responses land in the Skip branch.
            return cr.IsScatter;
        }
    }
}
