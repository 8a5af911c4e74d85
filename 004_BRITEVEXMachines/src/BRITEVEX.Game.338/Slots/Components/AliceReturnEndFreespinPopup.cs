/*
 * Fills a free-spin end popup with separate game and bonus win texts, sets its total from them and
 * returns itself so the call can be chained.
 */
using Evtero.Ext;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    internal class AliceReturnEndFreespinPopup : EndFreeSpinPopup
    {
        public AliceReturnEndFreespinPopup(Evtero.Scene.SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
        }

        public AliceReturnEndFreespinPopup WithWinAmounts(double gameWin, double bonusWin)
        {
            _sceneObject.FindById<Evtero.Scene.TextSceneObject>((Evtero.FastString)"game_win").Text = gameWin.ToCommaSeparatedStringWithFractional();
            _sceneObject.FindById<Evtero.Scene.TextSceneObject>((Evtero.FastString)"bonus_win").Text = bonusWin.ToCommaSeparatedStringWithFractional();
            // A bonus win below 0.01 forces the total to 0: 120.5 and 0.005 give a total of 0,
            // while 120.5 and 3 give 123.5.
            WithTotalWin((bonusWin < 0.01) ? 0.0 : (gameWin + bonusWin));
            return this;
        }
    }
}
