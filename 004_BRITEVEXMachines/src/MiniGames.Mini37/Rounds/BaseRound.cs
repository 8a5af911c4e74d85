/*
 * Runs one competition round on its scene: the player picks an item, the pick goes to a processor,
 * and the returned totals update each player's points, round gain and place. After that the lanes
 * run, the flags show and the panel is refreshed. OnInitialize must run before WaitForResult,
 * because it fills the item, lane, flag, background and sound fields that every later step reads.
 * Round2 and Round3 differ only by the scene they load.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame37.Rounds
{
    using System.Linq;
    using System.Threading.Tasks;

    using Evtero.Ext;
    using Evtero.Scene;
    using Evtero.SceneV2.Widgets;

    using NewMinigameEngine.Core;
    using NewMinigameEngine.Helpers;
    using NewMinigameEngine.Selections;

    using BRITEVEX.Machines.MiniGames.Infra;

    internal abstract class BaseRound : SceneBase, ICompetitionRound
    {
        private readonly Panel _panel;

        private readonly PlayersProvider _provider;

        private SelectionItem[] _items;

        private SceneObject[] _lanes;

        private SceneObject[] _flags;

        private SceneObject _bg;

        private SceneObject _sound;

        internal BaseRound(Panel panel, PlayersProvider provider)
        {
            this._panel = panel;
            this._provider = provider;
        }

        protected override void OnInitialize()
        {
            this._items = PatternNodeSelector.Select<AbstractButton>(this.Scene, "item_{0}", 5).Select(b => new SelectionItem(b)).ToArray();
            this._lanes = PatternNodeSelector.Select<SceneObject>(this.Scene, "player_{0}", 5).ToArray();
            this._bg = this.Scene.BFSearch<SceneObject>("bg");
            // Each lane's flag is its child with id "flag", so _flags[i] belongs to _lanes[i] and
            // both share the index used for results.
            this._flags = this._lanes.Select(p => p.ById<SceneObject>("flag")).ToArray();
            this._sound = this.Scene.BFSearch<SceneObject>("pick_sound");
        }

        public async Task WaitForResult(Processor processor)
        {
            // The items are wrapped into a Selection, and awaiting its result blocks until one
            // item is chosen.
            Selection selection = new Selection(this._items.Select(b => b.Item));
            RoundConverter converter = new RoundConverter();

            var selectionResult = await selection.SelectionResult();

            this._panel.HideTooltip();
            // The chosen item is set to "static" before processing, so it stops reacting while the
            // server result is awaited.
            selectionResult.SelectedObject.ToState("static");

            var processResult = processor.Process<RoundDto>(selectionResult, converter);

            RoundDto result = await processResult;

            // Lane i shows the i-th result, whichever player it belongs to. LevelAmount is this
            // round's gain: with Points 50 and a returned Amount of 80, LevelAmount becomes 30 and
            // Points becomes 80.
            for (int i = 0; i < result.Results.Length; i++)
            {
                var playerResult = result.Results[i];
                var player = this._provider.Players[playerResult.PlayerIndex];
                player.LevelAmount = playerResult.Amount - player.Points;
                player.Points = playerResult.Amount;

                this.SetLaneData(this._lanes[i], this._flags[i], player);
            }

            // A player's place is one plus the first index of their gain in the descending list,
            // so equal gains share a place: gains 30, 10, 10 give places 1, 2, 2.
            var orderedResults = this._provider.Players.Select(p => p.LevelAmount).OrderByDescending(p => p).ToArray();

            foreach (var player in this._provider.Players)
            {
                player.Place = System.Array.IndexOf(orderedResults, player.LevelAmount) + 1;
            }

            // The running animation finishes before the flags appear, and the panel is refreshed
            // only after both.
            await this.ShowPlayersRunning(result, selectionResult.SelectedObject);
            await this.ShowFlags(result);

            this._panel.Init(this._provider.SortedPlayers);

            await this.Scene.WaitAsync(3000f);
        }

        private void SetLaneData(SceneObject lane, SceneObject flag, PlayerDto playerOnLane)
        {
            lane.ById<SceneObject>("color").ToState($"color_{playerOnLane.Color}");
            lane.ById<SceneObject>("color_2").ToState($"color_{playerOnLane.Color}");
            flag.ChangeText(playerOnLane.LevelAmount);
        }

        protected virtual async Task ShowPlayersRunning(RoundDto dto, SceneObject selectedBg)
        {
            this._sound.ToState("play");

            // Each lane moves to the state named after its player's place, while the background
            // and the chosen item animate at the same time; all of them are awaited together.
            var tasks =
                new System.Collections.Generic.List<Task>(
                    this._lanes.Select((t, i) => t.ToStateAsync(
                        $"place_{this._provider.Players[dto.Results[i].PlayerIndex].Place}")));

            tasks.Add(this._bg.ToStateAsync("move"));
            tasks.Add(selectedBg.ToStateAsync("pick"));

            await Task.WhenAll(tasks);
        }

        private async Task ShowFlags(RoundDto dto)
        {
            this._panel.PlayFlagsSound();

            var tasks = new System.Collections.Generic.List<Task>();

            // The flag at the LaneId of the player with index 0 is shown first and on its own.
            // First throws if no result has PlayerIndex 0. The other flags are then revealed at
            // the same time.
            var maxId = dto.Results.First(p => p.PlayerIndex == 0).LaneId;

            await this.ShowFlag(maxId, this._provider.Players[0]);

            for (int i = 0; i < dto.Results.Length; i++)
            {
                if (i != maxId)
                {
                    tasks.Add(this.ShowFlag(i, this._provider.Players[dto.Results[i].PlayerIndex]));
                }
            }

            await Task.WhenAll(tasks);
        }

        private async Task ShowFlag(int laneId, PlayerDto player)
        {
            // The length and colour states are set before the awaited "show" transition, so the
            // flag appears already styled.
            var flag = this._flags[laneId];
            flag
                .ById<SceneObject>("flag_length")
                .ToState($"place_{player.Place}");

            flag
                .ById<SceneObject>("flag_color")
                .ToState($"color_{player.Color}");

            await flag.ToStateAsync("show");
        }

        Evtero.Scene.SceneObject ICompetitionRound.Scene => this.Scene;
    }
}
