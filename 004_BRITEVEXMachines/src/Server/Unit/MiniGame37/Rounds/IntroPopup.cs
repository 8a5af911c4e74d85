/*
 * Runs the intro color pick. The user chooses one of five buttons and swaps colors with the player
 * who held that color. The choice, plus a string of colors and opponent ids, goes to the server
 * through the processor. The buttons are then relabelled with player names and the outcome
 * animates. Init must supply the players and user id before WaitForResult, because the swap and
 * the info string both read them.
 */
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame37.Rounds
{
    internal class IntroPopup : SceneBase
    {
        private string _userId;
        private PlayerDto[] _players;
        private SelectionItem[] _items;

        protected override string ScenePath { get { return "bonus/intro/scene.object"; } }

        internal void Init(string userId, PlayerDto[] players)
        {
            _players = players;
            _userId = userId;
        }

        protected override void OnInitialize()
        {
            _items = PatternNodeSelector.Select<AbstractButton>(Scene, "button_{0}", 5)
                .Select(b => new SelectionItem(b))
                .ToArray();
        }

        public async Task WaitForResult(Processor processor)
        {
            var selection = new Selection(_items.Select(b => b.Item));
            var converter = new IntroConverter();
            var result = await selection.SelectionResult();
            // SelectedIndex is zero-based, so the third button (index 2) means color 3.
            var newColor = result.SelectedIndex + 1;
            // The swap happens before CollectAdditionalInfo, so the colors sent already reflect
            // the user's pick.
            SwapColors(newColor);
            result.AddInfo = CollectAdditionalInfo();
            await processor.Process<RoundDto>(result, converter);
            selection.Unsubscribe();
            for (int i = 0; i < _items.Length; i++)
            {
                // After the swap, button i shows the player holding color i+1. First throws if no
                // player has that color.
                _items[i].Item.ById<TTFSceneObject>("name_text").Text = _players.First(p => p.Color == i + 1).Name;
            }
            await result.SelectedObject.ToStateAsync("win");
            selection.Unselected.ToState("dimmed");
            await Scene.WaitAsync(4000f);
        }

        /// <summary>
        /// Appends every player's color in array order with no separator, then ",id" for each
        /// player except the user. For example, colors 3,1,2,4,5 and opponents b,c,d,e give
        /// "31245,b,c,d,e".
        /// </summary>
        private string CollectAdditionalInfo()
        {
            var builder = new StringBuilder();
            foreach (var color in _players.Select(p => p.Color))
            {
                builder.Append(color);
            }
            foreach (var id in _players.Where(p => p.Id != _userId).Select(p => p.Id))
            {
                builder.AppendFormat(",{0}", id);
            }
            return builder.ToString();
        }

        private void SwapColors(int newColor)
        {
            var other = _players.First(p => p.Color == newColor);
            // If the user already holds the chosen color, nothing changes.
            if (other.Id == _userId) return;
            var user = _players.First(p => p.Id == _userId);
            var color = other.Color;
            other.Color = user.Color;
            user.Color = color;
        }
    }
}
