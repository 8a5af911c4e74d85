/*
 * Shows the super free spins multiplier and holds back the multiplied part of the win until the
 * animation reaches the win counter. For each spin response with a positive multiplier, it
 * computes the extra win and subtracts it from the response right away. It then queues an
 * animation that shows the multiplier, dispatches a win event for the extra part and adds it back
 * to the response. The animation is queued on the stop-to-free-spin transition while free spins
 * remain, or otherwise on the stop-to-end-free-spin transition.
 */
using Core.Controllers.Infra.Events;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext.Utils;
using BRITEVEX.Machines.Controllers.Events;

namespace BRITEVEX.Machines.Slots.Components.Promotions.SuperFreeSpins
{
    internal class SuperFreeSpinsPromotionMultiplierComponent : SlotComponentBase
    {
        /// <summary>
        /// Wait after the multiplier step, added at the end of the queued series.
        /// </summary>
        private const int ShowMultiplierDelay = 1000;

        private readonly SuperFreeSpinsPromotionRepository _repository;
        private SuperFreeSpinsPromotionMultiplierView _view;

        public SuperFreeSpinsPromotionMultiplierComponent(
            PromotionsRepositoryComponent repositoryComponent)
        {
            _repository = repositoryComponent.GetRepository<SuperFreeSpinsPromotionRepository>();
        }

        protected override void OnInitialize()
        {
            if (_repository.PromoEnabled)
            {
                _view = new SuperFreeSpinsPromotionMultiplierView(Scenes);
            }
        }

        protected override void OnStart()
        {
            if (_repository.PromoEnabled)
            {
                StateMachine.MakeRequest.ParamedEntered += MakeRequestOnParamedEntered;
            }
        }

        private void MakeRequestOnParamedEntered(Networking.Model.SpinResponseEx current,
            Networking.Model.SpinResponseEx previous)
        {
            // The repository sets a positive multiplier only for a super spins response with win
            // lines and a non-zero FreeSpinsAmount.
            if (_repository.SuperSpinsMultiplier > 0)
            {
                // With WinAmount 300 and multiplier 3, the extra part is 300 - 300/3 = 200,
                // leaving 100 as the base win shown before the animation.
                var winAmount = current.WinAmount - (current.WinAmount/_repository.SuperSpinsMultiplier);

                var action = new SeriesAction(
                    _view.ShowMultiplier(_repository.SuperSpinsMultiplier),
                    Act.Code(() =>
                    {
                        Parent.DispatchDivingEvent(new WinAmountEvent(winAmount, true));
                        // Runs only when the queued animation reaches this step, restoring the
                        // amount removed below.
                        current.WinAmount += winAmount;
                    }),
                    Act.Wait(ShowMultiplierDelay)
                    );

                // Pending free spins mean another free spin follows, so the animation joins that
                // transition. Otherwise it plays on the transition to the end of free spins.
                if (current.FreeSpins.Count > 0)
                {
                    StateMachine.StopToFreeSpin.AppendPlayOnceAnimation(action);
                }
                else
                {
                    StateMachine.StopToEndFreeSpin.AppendPlayOnceAnimation(action);
                }

                // Subtracted immediately, before the animation runs, so anything reading this
                // response in the meantime sees only the base win until the code step above adds
                // the extra part back.
                current.WinAmount -= winAmount;
            }
        }

        protected override void OnStop()
        {
            StateMachine.MakeRequest.ParamedEntered -= MakeRequestOnParamedEntered;
        }
    }
}
