/*
 * Runs a three-pick scatter minigame whenever the spin state machine enters its Scatter state. On
 * initialize it finds the "scatter" panel and its three pick objects, and hooks each button's
 * touch-up to OnButtonTouchUp with that pick's index. ScatterParamedEntering moves the pick
 * objects onto the reel cells holding the scatter symbol. ScatterParamedEntered then shows the
 * panel, hides the reel scatter icons and starts the background sound. A pick disables the
 * buttons, sends the choice through the requestor, plays the win and then the lose animations, and
 * pays either coins through a popup or extra free spins before restarting the state machine;
 * afterwards the icons and panel are restored.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Game309;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Tournamania.Views;
using GameModel = BRITEVEX.Shared.Common.Model.GameModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Slots.Components
{
	internal abstract class ScatterMinigameComponent : SlotComponentBase
	{
		/// <summary>
		/// Format for the child ids of the pick objects: indexes 0 to 2 give "scatter_0",
		/// "scatter_1" and "scatter_2".
		/// </summary>
		private const string SCATTER_OBJECT_NAME = "scatter_{0}";

		/// <summary>
		/// Number of pick objects, used as the list capacity and as the loop bound in OnInitialize.
		/// </summary>
		private const int SCATTER_COUNT = 3;

		private readonly GameSession _gameSession;

		private readonly ScatterBottomPanelComponent _defaultBottomPanelComponent;

		private readonly ScatterMinigameRequestorComponent _scatterMinigameRequestor;

		/// <summary>
		/// True pays the picked value as coins and shows a popup; false adds it to the response's
		/// free spin count.
		/// </summary>
		private readonly bool _isWinCoins;

		/// <summary>
		/// Reel symbol id treated as the scatter; it is matched against ViewReels and used to hide
		/// and show the icons on the reels.
		/// </summary>
		private int _scatterIconIndex;

		private SceneObject _scatterPanel;

		/// <summary>
		/// Item1 is the pick object that is moved and animated, and Item2 is its first Button
		/// component, or null if it has none; the list index equals the pick index.
		/// </summary>
		private readonly List<Tuple<SceneObject, Button>> _scatterIconsWithButtons = new List<Tuple<SceneObject, Button>>(SCATTER_COUNT);

		/// <summary>
		/// Guards StartScatterMiniGameActions so the panel opens only once per Scatter entry;
		/// ScatterParamedEntering clears it.
		/// </summary>
		private bool _isInitialized;

		private ScatterMinigameSound _minigameSounds;

		/// <summary>
		/// Length of the "lose" state, read from the first unpicked button when still 0 and kept
		/// for later rounds.
		/// </summary>
		protected int _loseAnimationDuration;

		/// <summary>
		/// Length of the "win" state, read from the picked object when still 0 and kept for later
		/// rounds.
		/// </summary>
		protected int _winAnimationDuration;

		/// <summary>
		/// Value for each pick index, filled by SetScatterWins from the server answer before any
		/// score text is set.
		/// </summary>
		protected double[] _scatterWins;

		public bool IsScatterMiniGame => StateMachine.MakeRequest.CurrentResponse.IsScatter;

		protected ScatterMinigameComponent(ScatterMinigameRequestorComponent scatterMinigameRequestor, GameSession gameSession, ScatterBottomPanelComponent defaultBottomPanelComponent, bool isWinCoins)
		{
			_scatterMinigameRequestor = scatterMinigameRequestor;
			_gameSession = gameSession;
			_defaultBottomPanelComponent = defaultBottomPanelComponent;
			_isWinCoins = isWinCoins;
		}

		protected override void OnInitialize()
		{
			_minigameSounds = new ScatterMinigameSound(GameEnvironment.Sounds);
			// Must be set before SetScatterButtonsPosition compares reel cells against it.
			_scatterIconIndex = GetScatterIconIndex();
			_scatterPanel = GameEnvironment.RootScene.FindById<SceneObject>("scatter");
			for (int i = 0; i < SCATTER_COUNT; i++)
			{
				SceneObject obj = _scatterPanel.FindById<SceneObject>(string.Format(SCATTER_OBJECT_NAME, new object[1]
				{
					i
				}));
				Button button = obj.Components.All.OfType<Button>().FirstOrDefault();
				if (button != null)
				{
					// The for-loop variable is shared by all iterations, so each handler captures
					// this copy; otherwise every button would report the final value, 3.
					int index = i;
					button.TouchUp += delegate(SceneObject o, Evtero.Input.Touch f, Evtero.Input.Touch t)
					{
						OnButtonTouchUp(o, index);
					};
				}
				// Added even when the button is null, so the list position still matches the
				// "scatter_{i}" index.
				_scatterIconsWithButtons.Add(new Tuple<SceneObject, Button>(obj, button));
			}
			SetViewContext(GameViewContext);
			base.OnInitialize();
		}

		protected virtual int GetScatterIconIndex()
		{
			// Takes the first entry of Params.ScatterIcons; LINQ First throws if the sequence is
			// empty.
			return Params.ScatterIcons.First();
		}

		/// <summary>
		/// Puts the reel scatter icons back, returns the panel to "default", and resets every pick
		/// object so its button can be touched again.
		/// </summary>
		private void ScatterExited()
		{
			ShowScatterIcons();
			HideScatterPanel();
			ResetScatterStates();
		}

		protected override void OnStart()
		{
			// Both handlers are attached only between OnStart and OnStop.
			StateMachine.Scatter.ParamedEntering += ScatterParamedEntering;
			StateMachine.Scatter.ParamedEntered += ScatterParamedEntered;
		}

		protected override void OnStop()
		{
			StateMachine.Scatter.ParamedEntering -= ScatterParamedEntering;
			StateMachine.Scatter.ParamedEntered -= ScatterParamedEntered;
		}

		/// <summary>
		/// Runs after ScatterParamedEntering; it opens the minigame unless
		/// StartScatterMiniGameActions has already been called for this entry.
		/// </summary>
		private void ScatterParamedEntered(SpinResponseEx current, SpinResponseEx previous)
		{
			if (!_isInitialized)
			{
				StartScatterMiniGameActions();
			}
		}

		private void ScatterParamedEntering(SpinResponseEx current, SpinResponseEx previous)
		{
			_isInitialized = false;
			SetScatterButtonsPosition(current);
		}

		/// <summary>
		/// Scans ViewReels reel by reel (i) and row by row (j), and puts the next pick object on
		/// the position of each stopped entity that shows the scatter symbol. For example, scatters
		/// at reel 0 row 1, reel 2 row 0 and reel 4 row 2 place scatter_0, scatter_1 and scatter_2
		/// there in that order.
		/// </summary>
		private void SetScatterButtonsPosition(SpinResponseEx current)
		{
			int scatterIndex = 0;
			List<List<int>> viewReels = current.ViewReels;
			for (int i = 0; i < viewReels.Count; i++)
			{
				for (int j = 0; j < viewReels[i].Count; j++)
				{
					if (viewReels[i][j] == _scatterIconIndex)
					{
						Evtero.Entities.Entity stopedEntity = GameEnvironment.ReelEngine.GetStopedEntity(i, j);
						Vector2D position = stopedEntity.Get<Vector2D>(GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.Position));
						_scatterIconsWithButtons[scatterIndex++].Item1.Model.Position = position;
					}
				}
			}
		}

		private async void OnButtonTouchUp(SceneObject obj, int selectedIndex)
		{
			// Disabling the buttons first means a second tap during the await below cannot start
			// another request.
			DisableScatterButtons();
			if (_minigameSounds.ScatterClick != null)
			{
				_minigameSounds.ScatterClick.Play();
			}
			// A null answer skips payout and only resumes the state machine.
			SpinMiniGameWinResponse spinMiniGameWinResponse = await _scatterMinigameRequestor.DoRequest(selectedIndex);
			if (spinMiniGameWinResponse != null)
			{
				await StartWinAnimation(spinMiniGameWinResponse, obj, selectedIndex);
				await StartLoseAnimantion(spinMiniGameWinResponse, selectedIndex);
				if (_minigameSounds.ScatterBackground != null)
				{
					_minigameSounds.ScatterBackground.Stop();
				}
				SpinResponseEx current = StateMachine.MakeRequest.CurrentResponse;
				// Value of the chosen pick: with _scatterWins {5, 10, 15} and pick 1, spins is 10.
				double spins = _scatterWins[selectedIndex];
				if (_isWinCoins)
				{
					await ShowScatterResult(spins);
				}
				else
				{
					// The cast drops any fraction, so 7.9 adds 7 free spins.
					current.FreeSpins.Count += (int)spins;
				}
				// Clears the flag that IsScatterMiniGame reads before the response is started
				// again.
				current.IsScatter = false;
				StateMachine.DoStart(current);
			}
			else
			{
				StateMachine.Resume();
			}
			// Reached on both branches, after the payout or after Resume.
			ScatterExited();
		}

		private void ShowScatterPanel()
		{
			if (_scatterPanel != null)
			{
				_scatterPanel.PostStateMachineEvent("show");
			}
			if (_minigameSounds.ScatterWelcome != null)
			{
				_minigameSounds.ScatterWelcome.Play();
			}
		}

		private void HideScatterPanel()
		{
			if (_scatterPanel != null)
			{
				_scatterPanel.PostStateMachineEvent("default");
			}
		}

		/// <summary>
		/// Public entry that shows the panel, hides the reel scatter icons, starts background sound
		/// and sets each pick object to "anim_0"; the _isInitialized flag makes later calls in the
		/// same entry do nothing.
		/// </summary>
		public void StartScatterMiniGameActions()
		{
			if (!_isInitialized)
			{
				_isInitialized = true;
				ShowScatterPanel();
				HideScatterIcons();
				if (_minigameSounds.ScatterBackground != null)
				{
					_minigameSounds.ScatterBackground.Play();
				}
				foreach (Tuple<SceneObject, Button> item in _scatterIconsWithButtons)
				{
					item.Item1.PostStateMachineEvent("anim_0");
				}
			}
		}

		private void HideScatterIcons()
		{
			GameEnvironment.ReelEngine.SetIconVisibility(_scatterIconIndex, false);
		}

		private void ShowScatterIcons()
		{
			GameEnvironment.ReelEngine.SetIconVisibility(_scatterIconIndex, true);
		}

		/// <summary>
		/// Fills _scatterWins first because SetScoreText reads it. It posts "win" without awaiting
		/// it and then waits the cached win duration.
		/// </summary>
		private async Task StartWinAnimation(SpinMiniGameWinResponse response, SceneObject button, int selectedIndex)
		{
			SetScatterWins(response);
			SetScoreText(button, _scatterWins[selectedIndex]);
			if (_minigameSounds.ScatterWin != null)
			{
				_minigameSounds.ScatterWin.Play();
			}
			if (_winAnimationDuration == 0)
			{
				_winAnimationDuration = (int)button.FindStateDuration("win");
			}
			button.PostStateMachineEventAsync("win");
			await GameTimer.Wait(_winAnimationDuration);
		}

		protected virtual void SetScatterWins(SpinMiniGameWinResponse response)
		{
			_scatterWins = response.PossibleWins;
		}

		/// <summary>
		/// Gives every unpicked object its own value and the "lose" state, then waits the lose
		/// duration once for all of them; the wait still runs when the list is empty.
		/// </summary>
		private async Task StartLoseAnimantion(SpinMiniGameWinResponse response, int selectedIndex)
		{
			if (_scatterIconsWithButtons.Any())
			{
				for (int i = 0; i < _scatterIconsWithButtons.Count; i++)
				{
					if (i != selectedIndex)
					{
						if (_loseAnimationDuration == 0)
						{
							_loseAnimationDuration = (int)_scatterIconsWithButtons[i].Item2.FindStateDuration("lose");
						}
						SetScoreText(_scatterIconsWithButtons[i].Item2, _scatterWins[i]);
						_scatterIconsWithButtons[i].Item2.PostStateMachineEvent("lose");
					}
				}
			}
			await GameTimer.Wait(_loseAnimationDuration);
		}

		private void SetScoreText(SceneObject obj, double score)
		{
			// Every text child with id "score" is updated, so one object may show the value in
			// several places.
			List<TextSceneObject> list = obj.FindAllById<TextSceneObject>("score");
			foreach (TextSceneObject item in list)
			{
				item.Text = score.ToCommaSeparatedStringWithFractional();
			}
		}

		/// <summary>
		/// Returns each pick object to "default", its button to "up", and makes the button
		/// touchable again.
		/// </summary>
		private void ResetScatterStates()
		{
			foreach (Tuple<SceneObject, Button> item in _scatterIconsWithButtons)
			{
				item.Item1.PostStateMachineEvent("default");
				item.Item2.PostStateMachineEvent("up");
				item.Item2.IsTouchable = true;
			}
		}

		private void DisableScatterButtons()
		{
			foreach (Tuple<SceneObject, Button> item in _scatterIconsWithButtons)
			{
				item.Item2.IsTouchable = false;
			}
		}

		/// <summary>
		/// Shows the popup, sends a WinAmountEvent down to children, and sets the bottom panel
		/// total to the minigame win plus the spin's WinAmount, e.g. 500 + 120 = 620. A gift
		/// sharing event is raised only if the popup completed with Sharing, and the win is then
		/// cast to long.
		/// </summary>
		private async Task ShowScatterResult(double totalWin)
		{
			OperationResult<SharingPopupResult> result = await ShowScatterPopup(totalWin);
			Parent.DispatchDivingEvent(new WinAmountEvent(totalWin));
			_defaultBottomPanelComponent.SetTotalWin(totalWin + StateMachine.MakeRequest.CurrentResponse.WinAmount);
			if (result.IsCompleted)
			{
				GameModel gameModel = _gameSession.Games.GetById(base.GameId);
				if (result.Result == SharingPopupResult.Sharing)
				{
					DispatchBubblingEvent(new GiftSharingEvent(new MiniBonusGameSharing((long)totalWin, gameModel.Name, gameModel.GameId)));
				}
			}
		}

		/// <summary>
		/// The default returns a completed Ok result at once, so no sharing event is raised;
		/// subclasses can show a real popup here.
		/// </summary>
		protected virtual Task<OperationResult<SharingPopupResult>> ShowScatterPopup(double totalWin)
		{
			return Task.FromResult(new OperationResult<SharingPopupResult>(SharingPopupResult.Ok));
		}
	}
}
