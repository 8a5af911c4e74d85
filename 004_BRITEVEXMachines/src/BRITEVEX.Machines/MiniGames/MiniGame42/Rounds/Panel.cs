/*
 * Hosts the current round scene as a child and keeps the instructions and map states on the round
 * id. It also shows the running total win, which Init resets to zero.
 */
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame42.Rounds
{
    class Panel : SceneBase
    {
        private SceneBase _round;

        private SceneObject _table;
        private SceneObject _path;
        private TextSceneObject _totalWin;

        protected override string ScenePath
        {
            get { return "bonus/panel/panel.object"; }
        }

        protected override void OnInitialize()
        {
            _table = Scene.ById("instructions");
            _path = Scene.ById("map_states");

            _totalWin = Scene.ById<TextSceneObject>("total_win_text");
        }

        protected override void Init()
        {
            SetWin(0);
        }

        /// <summary>
        /// Links the round to this panel first so its WaitForResult can update the total. The new
        /// scene is added before the previous one is fully removed, and id 2 moves both states to
        /// round_2.
        /// </summary>
        public void SetRound(BaseRound round, int id)
        {
            round.Panel = this;

            Scene.AddChild(round.Scene);

            if (_round != null)
                Scene.RemoveChild(_round.Scene, ComponentRemoveMode.Full);

            _round = round;
            _table.ToState(string.Format("round_{0}", id));
            _path.ToState(string.Format("round_{0}", id));
        }

        public void SetWin(long amount)
        {
            _totalWin.ChangeText(amount);
        }
    }
}
