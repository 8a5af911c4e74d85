/*
 * Produces anticipation visuals as interval actions. It builds a start action, an action for each
 * reel event of a given game field and reel, and an end action, each from feature view info and an
 * action feature context. Init receives the setup context.
 */
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Component;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Contract
{
    public interface IAnticipatorPresenter
    {
        /// <summary>
        /// Called with the trigger that fired for the reel at stoppedReelIndex, either a direction
        /// change or a stop.
        /// </summary>
        AbstractIntervalAction EachReelAnim(int gameFieldIndex, int stoppedReelIndex, IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext, ReelEventTrigger reelEventTrigger);
        AbstractIntervalAction StartAnim(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext);
        AbstractIntervalAction EndAnim(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext);
        void Init(BaseAnticipatorInitContext context);
    }
}
