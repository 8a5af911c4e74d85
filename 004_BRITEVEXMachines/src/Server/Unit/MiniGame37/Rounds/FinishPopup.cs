/*
 * Builds the end-of-bonus results popup. It fills the formula and total-win texts and gives each
 * player, in the provider's sorted order, a name tag and a shirt placed by rank. It picks out the
 * current user's result and then waits for a button press. OnInitialize caches the scene nodes
 * that Init reads, so it has to run first.
 */
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame37.Rounds
{
    internal class FinishPopup : SceneBase
    {
        private readonly string _formula;
        private readonly string _totalWin;
        private readonly PlayersProvider _provider;

        private SceneObject[] _shirts;
        private SceneObject[] _texts;
        private SceneObject _placeText;
        private SceneObject _formulaText;
        private SceneObject _fireworks;

        protected override string ScenePath { get { return "bonus/win/scene.object"; } }

        public FinishPopup(string formula, string totalWin, PlayersProvider provider)
        {
            _formula = formula;
            _totalWin = totalWin;
            _provider = provider;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Both arrays hold five nodes. Init indexes _texts by rank and _shirts by player
            // color.
            _shirts = PatternNodeSelector.Select<SceneObject>(Scene, "shirt_{0}", 5).ToArray();
            _texts = PatternNodeSelector.Select<SceneObject>(Scene, "text_{0}", 5).ToArray();
            _placeText = Scene.BFSearch<SceneObject>("place_text");
            _formulaText = Scene.BFSearch<SceneObject>("pages");
            _fireworks = Scene.BFSearch<SceneObject>("fireworks");
        }

        protected override void Init()
        {
            Scene.ById("formula_text").ChangeText(_formula);
            Scene.ById("total_win_text").ChangeText(_totalWin);
            var players = _provider.SortedPlayers;
            for (int i = 0; i < players.Length; i++)
            {
                // Player colors are 1-based, so color 3 selects _shirts[2]. A color outside 1..5
                // throws here.
                var shirtIndex = players[i].Color - 1;
                if (_texts[i] != null)
                {
                    _texts[i].ById<TTFSceneObject>("name_text").Text = players[i].Name;
                    _texts[i].ToState(string.Format("color_{0}", players[i].Color));
                }
                // i is the position in SortedPlayers, so the first player gets place_1 and the
                // fifth gets place_5.
                _shirts[shirtIndex].ToState(string.Format("place_{0}", i + 1));
                if (players[i].Id == _provider.UserId)
                {
                    // Only the player whose Id matches the provider's UserId gets the personal
                    // result display.
                    ShowUserResult(i + 1, _shirts[shirtIndex]);
                }
            }
        }

        private void ShowUserResult(int place, SceneObject userShirt)
        {
            // Places 4 and 5 switch the formula pages to "lose". Places 1 to 3 instead play the
            // fireworks states win_1 to win_3.
            if (place > 3)
            {
                _formulaText.ToState("lose");
            }
            else
            {
                _fireworks.ToState(string.Format("win_{0}", place));
            }
            _placeText.ToState(string.Format("place_{0}", place));
            userShirt.ById<SceneObject>("shirt_state").ToState("win");
        }

        public Task<bool> WaitForResult()
        {
            // Each call creates a new handler for the two buttons and returns that handler's task.
            var handler = new FinishPopupHandler(Scene, "back_to_game", "share");
            return handler.Result;
        }
    }
}
