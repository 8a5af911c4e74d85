/*
 * Runs a pick round whose four items carry moving cars, and reveals the values of the unpicked
 * items at the end. A per-frame handler compares each car's world X with three scene markers:
 * items in one band can be touched, items past the start_visible marker go back into the
 * unselected pool, and all others are blocked. WaitForResult awaits one selection per remaining
 * pick and sends it to the processor. It starts each pick's animation without awaiting it, then
 * waits for all of them before it shows the total and the unpicked items. CreateSelection reads
 * _items and _panel, so both must already be set when Prepare calls it after base.Prepare.
 */
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.MiniGame330;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.MiniGames.MiniGame330.Rounds;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.BaseGameNre;
using BRITEVEX.Shared.API.Model.GameNRE;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.MiniGames.MiniGame328.Rounds
{
	class TaxiRound : BaseRound
	{
	    /// <summary>
	    /// World-X markers that divide the track into the bands GameOnFramePulsate uses.
	    /// </summary>
	    private SceneObject _startVisible;
	    private SceneObject _startTouchable;
	    private SceneObject _endTouchable;
	    /// <summary>
	    /// Kept so ShowUnselectedItems can start numbering revealed items from the last pick's
	    /// index.
	    /// </summary>
	    private SelectionResult _lastSelectionResult;
	    private SelectionWithDynamicItems _selectionWithDynamicItems;
	    /// <summary>
	    /// Parallel to _items: _cars[i] is the win_holder child of button i, and its position
	    /// stands for that button.
	    /// </summary>
	    private SceneObject[] _cars;
        /// <summary>
        /// Set once by ShowUnselectedItems, which makes the frame handler hide cars instead of
        /// putting them back into the pool.
        /// </summary>
        private bool _isRoundFinished;

		public override void Prepare(BigCityDto initDto, Panel panel)
		{
			base.Prepare(initDto, panel);
			CreateSelection();
		}

		protected override string ScenePath
		{
			get { return "bonus/round1/scene.object"; }
		}

		protected override int ItemsCount
		{
			get { return 4; }
		}

		protected override void OnInitialize()
		{
			_items = PatternNodeSelector.Select<AbstractButton>(Scene, "item{0}", ItemsCount).ToArray();
			_bgSong = Scene.BFSearch<SceneObject>("sound_bg");
			_itemSound = Scene.BFSearch<SceneObject>("sound_click");
		    _cars = new SceneObject[_items.Length];
		    for (int i = 0; i < _cars.Length; i++)
		    {
		        _cars[i] = _items[i].ById("win_holder");
		    }
		    _startVisible = Scene.BFSearch<SceneObject>("start_visible");
            _startTouchable = Scene.BFSearch<SceneObject>("start_touchable");
            _endTouchable = Scene.BFSearch<SceneObject>("end_touchable");

		    // Detached again in Dispose, so the handler doesn't keep running on a disposed scene.
		    Scene.Game.FramePulsate += GameOnFramePulsate;
		}

		private void CreateSelection()
		{
			_selectionWithDynamicItems = new SelectionWithDynamicItems(_items, _panel.Scene,"win_holder");
			_selectionWithDynamicItems.OnSelect += OnSelect;
		}

		protected override void OnSelect(SelectionResult selectionResult)
		{
		    _lastSelectionResult = selectionResult;
			base.OnSelect(selectionResult);
		}

		public async override Task<BigCityDto> WaitForResult(Processor processor)
		{
			_bgSong.ToState("start");
			BigCityDto result = null;
			var animations = new System.Collections.Generic.List<Task>();
			// Post-decrement: with _picks at 2 the body runs twice and _picks ends at -1, which
			// keeps the _picks >= 0 test in the frame handler from making buttons touchable again.
			while (_picks-- > 0)
			{
				SelectionResult selectionResult = await _selectionWithDynamicItems.SelectionResult();
				_panel.PicksUpdate(_picks);

			    var bigCityDto = await processor.Process<BigCityDto>(selectionResult, new BigCityConverter());

                result = bigCityDto;

			    var animation = ShowAnimation(result, selectionResult);
			    animations.Add(animation);
			}

            _selectionWithDynamicItems.Unsubscribe();
		    _panel.EnableShowMessage(false);

		    await Task.WhenAll(animations);

			// result holds the DTO from the last processed pick.
			_panel.TotalWinUpdate(result.TotalWin);

			ShowUnselectedItems(result);

			await Scene.WaitAsync(3000);

			result.WinRound = _isWinRound;
			return result;
		}

	    public override void Restore()
	    {
	        // Only a RestoreBigCityDto restores state; other DTOs leave the selection count and
	        // _isWinRound unchanged.
	        var dto = _initDto as RestoreBigCityDto;
	        if (dto != null)
	        {
	            if (dto.IsUserSelectedInRound && dto.Icons != null)
	            {
                    _selectionWithDynamicItems.SetSelectedCount(dto.Icons.Length);
	            }
	            _isWinRound = dto.WinPosition > 0;
	        }
	    }

		private void GameOnFramePulsate(GameTime gameTime)
		{
			for (int i = 0; i < _items.Length; i++)
			{
				var button = _items[i];
				var car = _cars[i];

				// A car past start_visible has left the visible area. It is either hidden for good
				// or, while the round runs, returned to the unselected pool so it can be picked
				// again.
				if (car.Model.WorldPosition.X > _startVisible.Model.WorldPosition.X)
				{
                    if (_isRoundFinished)
                    {
                        button.Active = false;
                        button.Visible = false;
                    }
                    else
				    {
				        button.IsTouchable = false;
				        if (!_selectionWithDynamicItems.Unselected.Contains(button))
				        {
                            _selectionWithDynamicItems.RestoreItem(button);
				        }
				    }
				}
				else if (car.Model.WorldPosition.X < _startTouchable.Model.WorldPosition.X &&
				    car.Model.WorldPosition.X > _endTouchable.Model.WorldPosition.X && _selectionWithDynamicItems.Unselected.Contains(button) && _picks >= 0)
				{
					// Touchable only while the car lies between end_touchable and start_touchable,
					// the item is still unselected and picks remain.
					button.IsTouchable = true;
				}
				else
				{
					// Cancels any touch in progress so a press that began inside the band can't
					// complete outside it.
					button.SendEvent(new CancelTouchEvent(null));
					button.IsTouchable = false;
				}
			}
		}

		protected override void ShowUnselectedItems(BigCityDto dto)
		{
		    _isRoundFinished = true;
			// Revealed items get consecutive ids from the last selected index: with SelectedIndex
			// 5 the first shown item gets dto.Icons[5] and the next gets dto.Icons[6].
			var firstPeek = _lastSelectionResult.SelectedIndex;
			foreach (AbstractButton button in _items)
			{
			    if (!_selectionWithDynamicItems.Unselected.Contains(button))
			    {
			        continue;
			    }

			    float resultPosition = button.Model.WorldPosition.X;

			    // Only unselected items between end_touchable and start_visible, the on-screen
			    // part, are revealed.
			    if (resultPosition < _endTouchable.Model.WorldPosition.X ||
			        resultPosition > _startVisible.Model.WorldPosition.X)
			    {
			        continue;
			    }

			    int id = firstPeek++;

			    TextHelpers.ChangeText(button, (dto.Icons[id]));

			    // The unpicked winning position is shown as win_dim only when the player did not
			    // win the round.
			    button.ToState(id == dto.WinPosition && !_isWinRound ? "win_dim" : "lose_dim");
			}
		}

		public override void Dispose()
		{
		    Scene.Game.FramePulsate -= GameOnFramePulsate;
			base.Dispose();
		}
	}
}
