/*
 * Holds a popup scene loaded from a given path, plus a start-popup builder that creates a
 * StartPopupBase with the fixed start button id and the scene path taken from the context.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using NewMinigameEngine.Core;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.MiniGames.Common.Popups;

namespace BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame
{
    public class SimplePopup : SceneBase
    {
        private readonly string _scenePath;

        public SimplePopup(string scenePath)
        {
            _scenePath = scenePath;
        }

        /// <summary>
        /// Returns the path given to the constructor.
        /// </summary>
        protected override string ScenePath
        {
            get { return _scenePath; }
        }

        public virtual AbstractIntervalAction BuildShowAnimation(string showStateName = "show")
        {
            // The machine is first set to "default" and then waits on the show state, so the show
            // always begins from the default state. Both lambdas look up the control when they
            // run.
            return
                new SeriesAction(new ChangeStateAction("default", () => Scene.FindByControl().StateMachine),
                    new WaitStateAction(showStateName, new StateMachineSource(() => Scene.FindByControl().StateMachine)));
        }
    }

    public class BonusStartPopupBuilderBase : BonusPopupBuilderBase<StartPopupBase>
    {
        public BonusStartPopupBuilderBase(bool useWaitActionForShowPopup = true) :
            base(useWaitActionForShowPopup)
        {
        }

        protected override StartPopupBase CustomCreatePopup(BonusPopupContextBase popupContext)
        {
            // Reads ScenePath from the context, so a null context throws here.
            return new StartPopupBase("btn_start", popupContext.ScenePath);
        }
    }
}
