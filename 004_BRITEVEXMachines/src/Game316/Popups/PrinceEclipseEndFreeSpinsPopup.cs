/*
 * End-of-free-spins popup that, when the total win is zero or below, subscribes OnDone to the Done
 * event of the "lose" state's enter action on the "pages" object before the base class applies the
 * total.
 */
using Evtero.Scene;
using Evtero.States;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Games.Game316
{
    internal class PrinceEclipseEndFreeSpinsPopup : EndFreeSpinPopup
    {
        public PrinceEclipseEndFreeSpinsPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }

        public override EndFreeSpinPopup WithTotalWin(double totalWin)
        {
            // double.Epsilon is the smallest positive double, so this branch runs only for totals
            // of zero or less.
            if (totalWin < double.Epsilon)
            {
                var pages = _sceneObject.BFSearch<SceneObject>("pages");

                var loseState = pages.StateMachine.FindStateById<State>("lose");
                if (loseState != null)
                    loseState.EnterAction.Done += OnDone;
            }

            return base.WithTotalWin(totalWin);
        }
    }
}
