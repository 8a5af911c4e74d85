/*
 * Drives the emerald progress panel of a slot game: a counter of collected emerald icons, a
 * progress road, a prize-pool text and a popup, shown on a narrow or a wide panel that is picked
 * by screen ratio or viewport offset. It reads the starting state from the progressive state with
 * id 1 in the start response and hooks the Idle, InitGame, EndFreeSpinToIdle and MakeRequest
 * states of the reels state machine. For each spin, BuildAddEmeraldsAction returns one action
 * sequence. That sequence flies every landed emerald to the panel, advances the road and, when the
 * counter reaches the limit, raises ShowEmeraldBonus and resets the panel. The internal counter is
 * advanced while the actions are built, not while they run, so each emerald action captures its
 * own count.
 */
using NreProgressiveState = BRITEVEX.GameNRE.Model.NreProgressiveState;
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using ReelsEngine.Components;
using MinigameEngine.Infrastructure.Executor.CustomAction;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.States;
using SYDENOR.Common.Screen;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
	internal class EnchantedOzEmeraldPanelComponent : SlotComponentBase
	{
		/// <summary>
		/// Progress-bar units per collected emerald, and the number of steps used to animate one
		/// emerald's road segment; with progress 3 and size 60 the bar gets value 60 out of a
		/// maximum of 1220.
		/// </summary>
		const int RoadScale = 20;

		readonly EnchantedOzBalanceComponent _balanceComponent;
		readonly MachinesEventAggregator _eventAggregator;
		readonly ScreenController _screenController;
		readonly EnchantedOzBottomPanelComponent _bottomPanelComponent;

		BaseSoundSceneObject _emeraldSound;

		SceneObject _activePanel;
		SceneObject _emeraldRoad;
		SceneObject _panelNarrow;
		SceneObject _panelWide;
		SceneObject _emeraldItem;
		SceneObject _gayPopup;

		/// <summary>
		/// Position of the icons holder, added to each stopped reel icon's position to get the
		/// start point of the flying emerald.
		/// </summary>
		Vector2D _offset;

		/// <summary>
		/// Gates the emerald button popup; true only while Idle is entered and between the disable
		/// and enable steps of an emerald sequence.
		/// </summary>
		bool _isEmeraldBtnEnabled;
		public event Action<SpinResponseEx> ShowEmeraldBonus;

		int _internalEmeraldCounter;
		int _emeraldLimit;

		/// <summary>
		/// Wraps on overflow: with a limit of 60, setting 61 stores 1, so a collection that passes
		/// the limit starts the next round at one.
		/// </summary>
		int InternalEmeraldCounter
		{
			get => _internalEmeraldCounter;
			set
			{
				_internalEmeraldCounter = value;
				if (_internalEmeraldCounter > _emeraldLimit)
				{
					_internalEmeraldCounter = 1;
				}
			}
		}

		public EnchantedOzEmeraldPanelComponent(EnchantedOzBalanceComponent balanceComponent,
			EnchantedOzBottomPanelComponent bottomPanelComponent,
			MachinesEventAggregator eventAggregator,
			ScreenController screenController)
		{
			_balanceComponent = balanceComponent;
			_eventAggregator = eventAggregator;
			_screenController = screenController;
			_bottomPanelComponent = bottomPanelComponent;
		}

		protected override void OnStart()
		{
			StateMachine.Idle.Entering += EnableButton;
			StateMachine.Idle.Exited += DisableButton;
			StateMachine.Idle.Exited += HideEmeraldPopup;
		}

		protected override void OnStop()
		{
			StateMachine.Idle.Entering -= EnableButton;
			StateMachine.Idle.Exited -= DisableButton;
			StateMachine.Idle.Exited -= HideEmeraldPopup;
		}

		protected override void OnInitialize()
		{
			_emeraldRoad = GameEnvironment.RootScene.FindById<SceneObject>("emerald_road");
			_panelNarrow = GameEnvironment.RootScene.FindById<SceneObject>("panel_narrow");
			_panelWide = GameEnvironment.RootScene.FindById<SceneObject>("panel_wide");
			_activePanel = _panelWide;
			_emeraldItem = GameEnvironment.RootScene.FindById<SceneObject>("emerald_fly");
			_offset = GameEnvironment.RootScene.FindById<SceneObject>("icons_holder").Model.Position;
			_gayPopup = GameEnvironment.RootScene.FindById<SceneObject>("gay_popup");

			_emeraldSound = (BaseSoundSceneObject) GameEnvironment.Sounds.FindById<SceneObject>("emerald").Components.All[0];

			_emeraldItem.StateMachine.PostEvent(new ParamEvent<FastString>("invis"));

			// The limit must be read before the counter is set, because the setter compares
			// against _emeraldLimit and would otherwise wrap against zero.
			_emeraldLimit = GetEmeraldProgressiveState(StartGameResponse).progressiveSize;
			InternalEmeraldCounter = GetEmeraldProgressiveState(StartGameResponse).currentProgress;

			// A start response with pending free spins asks for the popup at startup; the panel
			// values themselves are filled after the free spins end.
			if (!StartGameResponse.IsBonus && StartGameResponse.FreeSpins.Count != 0)
			{
				ShowEmeraldPopup();
			}

			// Screens at 4:3 or narrower keep the narrow panel for good; wider screens switch
			// between panels as viewport offsets arrive.
			if (_screenController.ScreenRatio.Ratio <= AspectRatio.Aspect4X3.Ratio)
			{
				_emeraldRoad.PostStateMachineEvent("narrow");
				_activePanel = _panelNarrow;
				AdjustPanel();
			}
			else
			{
				_eventAggregator.ViewPortOffsetReplay.WeakSubscribe(this, (o, p) =>
				{
					o.CheckPanel(p);
				});
			}

			_panelNarrow.FindById<Button>("emerald_btn").Clicked += ShowEmeraldPopup;
			_panelWide.FindById<Button>("emerald_btn").Clicked += ShowEmeraldPopup;
			StateMachine.InitGame.EnterAction = new LazyAction(() => BuildStartGameEmeraldPanelAction(StartGameResponse));
			StateMachine.EndFreeSpinToIdle.SetLazyAnimation(() => BuildEndFreeSpinsEmeraldPanelAction(StartGameResponse));
			// Each new request refreshes the prize-pool text from the incoming response and plays
			// the coin animation.
			StateMachine.MakeRequest.ParamedEntered += AddPrizeEmeraldPanel;
		}

		/// <summary>
		/// A positive offset means the narrow layout; zero or negative selects the wide one, and
		/// the newly active panel is redrawn at once.
		/// </summary>
		void CheckPanel(float offset)
		{
			_emeraldRoad.PostStateMachineEvent(offset > 0 ? "narrow" : "default");
			_activePanel = offset > 0 ? _panelNarrow : _panelWide;
			AdjustPanel();
		}

		/// <summary>
		/// Redraws the active panel from the latest spin response, or from the start response when
		/// no spin has happened yet; the popup is shown only in the start-response case.
		/// </summary>
		void AdjustPanel()
		{
			var actionActivator = new ActionActivator(_activePanel.Game);
			var availableData = StateMachine.MakeRequest.CurrentResponse ?? StartGameResponse;
			actionActivator.Action = BuildStartGameEmeraldPanelAction(availableData, ReferenceEquals(availableData, StartGameResponse));
			actionActivator.Start();
		}

		AbstractIntervalAction BuildStartGameEmeraldPanelAction(SpinResponseEx initResponse, bool showPopup = true)
		{
			// While free spins are pending the panel is left untouched here; EndFreeSpinToIdle
			// fills it later instead.
			return initResponse.FreeSpins.Count != 0 ? (AbstractIntervalAction) new EmptyAction() : BuildInitEmeraldPanelAction(initResponse, showPopup);
		}

		AbstractIntervalAction BuildEndFreeSpinsEmeraldPanelAction(SpinResponseEx initResponse)
		{
			return StartGameResponse.FreeSpins.Count == 0 ? (AbstractIntervalAction) new EmptyAction() : BuildInitEmeraldPanelAction(initResponse, false);
		}

		/// <summary>
		/// Builds an instant sequence that sets the road bar, the emerald count, the prize-pool
		/// text and the popup state on whichever panel is active when it runs.
		/// </summary>
		AbstractIntervalAction BuildInitEmeraldPanelAction(SpinResponseEx initResponse, bool showPopup)
		{
			var emeraldsState = GetEmeraldProgressiveState(initResponse);
			var progress = emeraldsState.currentProgress;

			var posNprogressActions = new List<AbstractIntervalAction>
			{
				new FuncAction(() => SetActivePanelProgressBarValue("progress", progress*RoadScale, (emeraldsState.progressiveSize+1)*RoadScale), true),
				new FuncAction(() => SetActivePanelObjectText("emeralds_txt", progress.ToString()), true),
				new FuncAction(() => SetActivePanelObjectText("sototalwin_txt", emeraldsState.coinsPrizePool.ToCommaSeparatedStringWithFractional()), true),
				new FuncAction(() => PostActivePanelObjectState("emerald_popup", showPopup ? "in" : "off"), true)
			};

			return new SequenceAction(posNprogressActions);
		}

		NreProgressiveState GetEmeraldProgressiveState(SpinResponseEx response)
		{
			// First throws if the response carries no progressive state with id 1.
			return response.ProgressiveStates.First(s => s.id == 1);
		}

		void AddPrizeEmeraldPanel(SpinResponseEx current, SpinResponseEx previous)
		{
			SetActivePanelObjectText("sototalwin_txt", GetEmeraldProgressiveState(current).coinsPrizePool.ToCommaSeparatedStringWithFractional());
			PostActivePanelObjectState("coin", "anim");
		}

		public AbstractIntervalAction BuildAddEmeraldsAction(SpinResponseEx response)
		{
			var acts = new List<AbstractIntervalAction>();
			// Counts reels that contain an emerald, not individual emerald icons.
			var count = response.ViewReels.Count(r => r.Contains(EnchantedOzUtils.GetEmeraldIndex(this)));

			var progress = GetEmeraldProgressiveState(response);

			//if is incorrect restore state
			if (InternalEmeraldCounter + count != progress.currentProgress)
			{
				if (count == 2 && InternalEmeraldCounter + count == 61 && progress.currentProgress == 1)
				{
				}
				else if (InternalEmeraldCounter == 60 && progress.currentProgress == 1)
				{
				}
				else
				{
					InternalEmeraldCounter = progress.currentProgress - count;
				}
			}

			var anticipationIcons =
				GameEnvironment.GameConfig.AnticipationConfig.AdditionalAnticipationIcons[0];

			// Joins the base anticipation icons with the first additional set, so the start and
			// stop lookups below can match either set.
			var allAnticipationIcons =
				new int[GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons.Length + anticipationIcons.Length];

			GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons.CopyTo(allAnticipationIcons, 0);
			anticipationIcons.CopyTo(allAnticipationIcons, GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons.Length);
			var anticipatedReels = response.ViewReels.Where(reel
				=> reel.IndexOf(EnchantedOzUtils.GetEmeraldIndex(this)) > 0);

			AbstractIntervalAction startAnticipatorsAction = new EmptyAction();
			AbstractIntervalAction stopAnticipatorsAction = new EmptyAction();

			var anticipatedReelsList = anticipatedReels as List<int>[] ?? anticipatedReels.ToArray();
			// Anticipators are paused and restarted only when exactly three reels hold an emerald
			// below their first row. Each one is addressed by the first anticipation icon found on
			// that reel.
			if (anticipatedReelsList.Count() == 3)
			{
				var stopActions =
					anticipatedReelsList.Select(a => new
					{
						icon = a.Intersect<int>(allAnticipationIcons).First(),
						anticipatedReel = a
					}).Select(a => new
					{
						a,
						reel = a.anticipatedReel
					}).Select(x => new FuncAction(() => GameEnvironment.AnticipatorActivator.Stop(
							new ReelActivatorParameters(
								response.ViewReels.IndexOf(x.reel),
								x.reel.IndexOf(x.a.icon),
								x.a.icon, x.a.icon)
						), true)).Cast<AbstractIntervalAction>().ToList();

				stopAnticipatorsAction = new SequenceAction(stopActions);

				var startActions = anticipatedReelsList.Select(a => new
				{
					icon = a.Intersect<int>(allAnticipationIcons).First(),
					anticipatedReel = a
				})
					.Select(a => new
					{
						a,
						reel = a.anticipatedReel
					})
					.Select(x => new FuncAction(() =>
					{
						GameEnvironment.AnticipatorActivator.Start(
							new ReelActivatorParameters
							(
								response.ViewReels.IndexOf(x.reel),
								x.reel.IndexOf(x.a.icon),
								x.a.icon,
								x.a.icon)
						);
					}, true)).Cast<AbstractIntervalAction>().ToList();

				startAnticipatorsAction = new SequenceAction(startActions);
			}

			// Walks every cell; each emerald increments the counter during building and adds one
			// fly action. The bonus steps are inserted directly after the emerald that makes the
			// counter equal the limit.
			if (count > 0)
			{
				for (var i = 0; i < response.ViewReels.Count; i++)
				{
					for (var j = 0; j < response.ViewReels[i].Count; j++)
					{
						if (response.ViewReels[i][j] == EnchantedOzUtils.GetEmeraldIndex(this))
						{
							InternalEmeraldCounter += 1;
							acts.Add(CreateSingleEmeraldAction(response, i, j));

							if (InternalEmeraldCounter == _emeraldLimit)
							{
								acts.Add(CreatePreBonusWinAction(stopAnticipatorsAction));
								acts.Add(new FuncAction(() => ShowEmeraldBonus(response), true));
								acts.Add(CreatePostBonusWinAction(progress, startAnticipatorsAction));
							}
						}
					}
				}

				// The lock steps go to the front, so the bottom panel, cheat area and button are
				// disabled before the first emerald animation.
				acts.Insert(0, new FuncAction(() =>
				{
					_eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing);
				}, true));
				acts.Insert(1, new FuncAction(() =>
				{
					_eventAggregator.DisableCheatArea.OnNext(Unit.Nothing);
				}, true));
				acts.Insert(2, new FuncAction(() => _isEmeraldBtnEnabled = false, true));

				acts.Add(new FuncAction(() =>
				{
					_eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
				}, true));
				acts.Add(new FuncAction(() =>
				{
					_eventAggregator.EnableChaetArea.OnNext(Unit.Nothing);
				 }, true));
				acts.Add(new FuncAction(() => _isEmeraldBtnEnabled = true, true));
				// Balance and total-win updates run only after every emerald animation and the
				// unlocks.
				acts.Add(_balanceComponent.BuildAddBalanceAction(response));
				acts.Add(new FuncAction(() => _bottomPanelComponent.GetTotalWinInfoBlock().SetTotalWin(response.WinAmount), true));
				return new SequenceAction(acts);
			}
				
			// With no emerald on the reels, the panel is only synced to the resynced counter. The
			// bonus still fires if that counter already equals the limit.
			acts.Add(new FuncAction(() =>{
				SetActivePanelObjectText("emeralds_txt", InternalEmeraldCounter.ToString());
			}, true));
			acts.Add(new FuncAction(() => SetActivePanelProgressBarValue("progress", InternalEmeraldCounter*RoadScale, (progress.progressiveSize + 1) * RoadScale), true));
			if (InternalEmeraldCounter == _emeraldLimit)
			{
				acts.Add(new FuncAction(() => ShowEmeraldBonus(response), true));
				acts.Add(CreatePostBonusWinAction(progress, new EmptyAction()));
			}
			return new SequenceAction(acts);
		}

		/// <summary>
		/// Plays the girl and city win states, stops anticipators and starts the popup in parallel,
		/// then waits for the length of the popup's start state.
		/// </summary>
		AbstractIntervalAction CreatePreBonusWinAction(AbstractIntervalAction stopAnticipatorsAction)
		{
			var acts = new List<AbstractIntervalAction>
			{
				new ParallelAction(new List<AbstractIntervalAction>
				{
					new FuncAction(() => PostActivePanelObjectState("girl", "happy"), true),
					new FuncAction(() => PostActivePanelObjectState("emercity", "win"), true),
					stopAnticipatorsAction,
					new FuncAction(() => _gayPopup.PostStateMachineEvent("start"), true),
				}),
				ReelsEngine.BaseGame.ActionPlans.Delay(_gayPopup.StateMachine.FindStateById("start").EnterAction.Duration)
			};

			return new SequenceAction(acts);
		}

		/// <summary>
		/// Waits, restarts anticipators, clears the counter, text, road and prize pool, then waits
		/// again before the sequence continues.
		/// </summary>
		AbstractIntervalAction CreatePostBonusWinAction(NreProgressiveState progress, AbstractIntervalAction startAnticipatorsAction)
		{
			var acts = new List<AbstractIntervalAction>
			{
				ReelsEngine.BaseGame.ActionPlans.Delay(100),
				startAnticipatorsAction,
				new FuncAction(() => SetEmeraldPanelToZero(progress.progressiveSize), true),
				ReelsEngine.BaseGame.ActionPlans.Delay(500)
			};

			return new SequenceAction(acts);
		}

		void SetEmeraldPanelToZero(int progressiveSize)
		{
			// Setting zero stays below any limit, so the wrap in the setter does not trigger.
			InternalEmeraldCounter = 0;
			SetActivePanelObjectText("emeralds_txt", InternalEmeraldCounter.ToString());
			SetActivePanelProgressBarValue("progress", InternalEmeraldCounter * RoadScale, (progressiveSize + 1) * RoadScale);
			SetActivePanelObjectText("sototalwin_txt", "0");
		}

		AbstractIntervalAction CreateSingleEmeraldAction(SpinResponseEx response, int reel, int line)
		{
			// Captures the counter value at build time, since later emeralds change
			// InternalEmeraldCounter before this action runs.
			var emeraldsCount = InternalEmeraldCounter;
			var entity = GameEnvironment.ReelEngine.GetStopedEntity(reel, line);
			var position =
				entity.Get<Vector2D>(
					GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position));
			
			AbstractIntervalAction iconWinAnimation;
			GameEnvironment.ReelEngine.IconModel.Icon(reel, EnchantedOzUtils.GetEmeraldIndex(this), true).Actions.TryGetValue("", out iconWinAnimation);


			// Moves the emerald to the reel icon, plays the icon animation, flies it to the girl
			// over the fly state's duration, hides it, updates the text and advances the road.
			var acts = new List<AbstractIntervalAction>
			{
				new MoveToPosition(_emeraldItem, position + _offset).WithInterpolateFunction(Vector2D.LinearInterpolation).WithDuration(1f),
				ReelsEngine.BaseGame.ActionPlans.Sounds.Play(_emeraldSound),
				ReelsEngine.BaseGame.ActionPlans.Line.StartAnimationOnIcon(GameEnvironment.ReelEngine, reel, line, ""),
				ReelsEngine.BaseGame.ActionPlans.Delay(iconWinAnimation.Duration),
				new FuncAction(() => _emeraldItem.PostStateMachineEvent("fly"), true),
				new MoveToObject(_emeraldItem, GetActivePanelObject("girl")).WithInterpolateFunction(Vector2D.LinearInterpolation)
					.WithDuration(_emeraldItem.StateMachine.FindStateById("fly").EnterAction.Duration),
				new FuncAction(() => _emeraldItem.PostStateMachineEvent("invis"), true),
				new FuncAction(() =>
				{
					SetActivePanelObjectText("emeralds_txt", emeraldsCount.ToString());
				}, true),
				CreateGirlNRoadAction(response, emeraldsCount),
				ReelsEngine.BaseGame.ActionPlans.Sounds.Stop(_emeraldSound)
			};

			return new SequenceAction(acts);
		}

		/// <summary>
		/// Plays catch and waits for it, then runs the anim state alongside a road fill lasting
		/// half the anim duration, then waits the full anim duration.
		/// </summary>
		AbstractIntervalAction CreateGirlNRoadAction(SpinResponseEx response, int counterStatus)
		{
			var girlActionDuration = GetActivePanelObject("girl").StateMachine.FindStateById("anim").EnterAction.Duration;

			var girlCatchFunc = new FuncAction(() => PostActivePanelObjectState("girl", "catch"), true);

			var actionList = new List<AbstractIntervalAction>
			{
				new FuncAction(() => PostActivePanelObjectState("girl", "anim"), true),
				CreateRoadIncrementAction(response, counterStatus, girlActionDuration / 2)
			};

			var scaleAngRtation = new SequenceAction(
				girlCatchFunc,
				ReelsEngine.BaseGame.ActionPlans.Delay(GetActivePanelObject("girl").StateMachine.FindStateById("catch").EnterAction.Duration),
				new ParallelAction(actionList),
				ReelsEngine.BaseGame.ActionPlans.Delay(GetActivePanelObject("girl").StateMachine.FindStateById("anim").EnterAction.Duration)
			);
			return scaleAngRtation;
		}

		AbstractIntervalAction CreateRoadIncrementAction(SpinResponseEx response, int counterStatus, float girlActionDuration)
		{
			var progress = GetEmeraldProgressiveState(response);
			// Fills one emerald's segment in RoadScale steps: with counterStatus 5 the bar is set
			// to 80, 81 and so on up to 99, because the closure increments the captured
			// currentCounter after each delay.
			var currentCounter = (counterStatus - 1) * RoadScale;

			var incCounter = new FuncAction(() =>
			{
				SetActivePanelProgressBarValue("progress", currentCounter, (progress.progressiveSize + 1) * RoadScale);
			}, true);

			var seq = new SequenceAction(
				incCounter,
				ReelsEngine.BaseGame.ActionPlans.Delay(girlActionDuration/RoadScale),
				new FuncAction(() => {++currentCounter;}, true)
			);

			var counterUpdater = new RepeatAction(seq, RoadScale);

			return counterUpdater;
		}

		void ShowEmeraldPopup()
		{
			// Opens the popup only when the button is enabled and the popup is currently in its
			// off state.
			if (_isEmeraldBtnEnabled && GetActivePanelObject("emerald_popup").StateMachine.ActiveStates.Contains(GetActivePanelObject("emerald_popup").StateMachine.FindStateById("off")))
			{
				PostActivePanelObjectState("emerald_popup", "in");
			}
		}
		void HideEmeraldPopup()
		{
			// Any popup state other than off is sent to out when Idle is left.
			if (!GetActivePanelObject("emerald_popup").StateMachine.ActiveStates.Contains(GetActivePanelObject("emerald_popup").StateMachine.FindStateById("off")))
			{
				PostActivePanelObjectState("emerald_popup", "out");
			}
		}

		void EnableButton()
		{
			_isEmeraldBtnEnabled = true;
		}

		void DisableButton()
		{
			_isEmeraldBtnEnabled = false;
		}

		SceneObject GetActivePanelObject(string objName)
		{
			return _activePanel.FindById<SceneObject>(objName);
		}

		void PostActivePanelObjectState(string objName, string stateName)
		{
			_activePanel.FindById<SceneObject>(objName).PostStateMachineEvent(stateName);
		}

		void SetActivePanelObjectText(string objName, string text)
		{
			_activePanel.FindById<TextSceneObject>(objName).Text = text;
		}

		void SetActivePanelProgressBarValue(string pbName,float value, float maxValue)
		{
			_activePanel.FindById<ProgressBar>(pbName).Numeric.SetValues(0, value, maxValue);
		}
	}
}
