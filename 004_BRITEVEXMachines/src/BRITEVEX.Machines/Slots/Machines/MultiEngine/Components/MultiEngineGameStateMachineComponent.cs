/*
 * Splits each spin response among the reel engines of a multi-engine slot. ProccessMultiEngine
 * runs for every analysed response, and again on the "ProcessMultiEngineNext" event in next-field
 * mode. For each engine it decides whether the field was active and whether it will be active. It
 * records the result in the shared response holder and on the reel engine, and then fills the
 * holder with that engine's window and win lines. An inactive field gets a placeholder grid of -1
 * instead. Optional icon replacers can adjust the windows at slot start, on a field switch, or for
 * inactive fields. ToBonus brakes active engines and lays the response symbols on them once the
 * bonus state is entered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArtEngine.CrossSlot.MachineDecorator.FakeReels;
using Autofac;
using Evtero;
using Evtero.Scene.V3;
using Newtonsoft.Json;
using ReelsEngine;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BetChange;
using BRITEVEX.Machines.Slots.Components.Ebn;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine.Systems;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components;
using BRITEVEX.Machines.UI.Controls;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement;
using BRITEVEX.Machines.Slots.Games.Walking.GameFieldAnimator;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.BonusRestore;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.EntityReplacement;
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
	public class MultiEngineGameStateMachineComponent : GameStateMachineComponent
	{
		private readonly BRITEVEX.CommonViews.Items.TouchHook.Factory _touchHookFactory;

		protected readonly Game Game;
		protected readonly MultiEngineReelConfigComponent ConfigComponent;
		protected readonly MultiEngineResponseHolderComponent ResponseHolder;
		protected readonly MultiEngineReelEngineComponent ReelEngineComponent;

		private List<List<int>>[] _emptyReels;

		/// <summary>
		/// Осуществляет замену иконок в ответе на старте слота
		/// Например: для случаев когда при сбрасывании бустера на первой игре отдаются пустые барабаны
		/// </summary>
		public IIconReplacer IconReplacerOnStartSlot { get; set; }

		/// <summary>
		/// Осуществляет замену иконок в ответе при переключении игровых полей.
		/// Например: для случаев когда при переключении полей на следующей игре не все поля отдают барабан
		/// </summary>
		public IIconReplacer IconReplacerOnGameFieldsSwitch { get; set; }

		/// <summary>
		/// Заменяет иконки в ответах для неактивных полей
		/// </summary>
		public IIconReplacer IconReplacerForNotActiveViewReels { get; set; }

		public MultiEngineGameStateMachineComponent(
			ServiceComponentsHolder serviceComponentsHolder,
			MultiEngineServiceComponentsHolder multiEngineServiceComponentsHolder,
			ICommandFactory commandFactory, FeatureManagerComponent featureManagerComponent)
			: base(serviceComponentsHolder, commandFactory, featureManagerComponent)
		{
			// Set before anything else so that the base component runs its multisession tracking,
			// which is where AnalyzeResponseTrackMultisession is called.
			NeedCheckMultisession = true;
			Game = serviceComponentsHolder.Game;
			ConfigComponent = multiEngineServiceComponentsHolder.ConfigComponent;
			ReelEngineComponent = multiEngineServiceComponentsHolder.ReelEngineComponent;
			_touchHookFactory = multiEngineServiceComponentsHolder.TouchHookFactory;
			ResponseHolder = multiEngineServiceComponentsHolder.ResponseHolder;
		}

        public override IMultiEngineSwitcher Switcher
        {
            // The reel engine component does the switching of game fields, so it is returned
            // directly.
            get
            {
				return ReelEngineComponent;
            }
        }

		protected override AbstractCheatArea CreateCheatArea()
		{
			// The cheat area is attached to the root scene before it is returned, so it is visible
			// without further setup.
			var cheatArea = new MultiEngineCheatArea(Game, Scenes.ReelScene, ConfigComponent, null);
			GameEnvironment.RootScene.AddChild(cheatArea);
			return cheatArea;
		}


        protected override void OnStart()
        {
            // One placeholder grid per engine, of SlotColumns lists each holding SlotRows values
            // of -1. The icon enumerator treats any -1 as "no result" and leaves its strips alone.
            // The same list objects are handed to the response holder on every inactive spin, so
            // an in-place change to them carries over.
            _emptyReels = new List<List<int>>[ConfigComponent.EnginesCount];
            for (int engineIndex = 0; engineIndex < ConfigComponent.EnginesCount; engineIndex++)
            {
                var slotsParami = ConfigComponent.SlotsParams[engineIndex];
                var emptyReel = new List<List<int>>(slotsParami.SlotColumns);
                for (int i = 0; i < slotsParami.SlotColumns; i++)
                {
                    emptyReel.Add(
                        Enumerable.Repeat(-1, slotsParami.SlotRows)
                            .ToList()
                            );
                }
                _emptyReels[engineIndex] = emptyReel;
            }
        }

		protected override void ToBonus()
		{
			// Only engines that are active at the moment of the call get a braking system, at
			// update order 50.
			var systems = new List<ImmediatelyBrakingSystem>(ConfigComponent.EnginesCount);
			
			foreach (var reelEngine in ReelEngineComponent.ReelEngines)
			{
				if (reelEngine.Active)
				{
					var system = new ImmediatelyBrakingSystem(reelEngine.EntitiesEngine) { UpdateOrder = 50 };
					
					system.Register();
					systems.Add(system);
				}
			}
			
			// Declared as null first so the lambda can refer to itself and unsubscribe, which
			// makes it run on the first bonus entry only.
			Action unregisterBreakingSystem = null;
			unregisterBreakingSystem = () =>
			{
				StateMachine.Bonus.Entered -= unregisterBreakingSystem;
				
				ContextMarshaller.Marshal(Game,
					() =>
					{
						// Lays the current response's symbols on the braked engines once the bonus
						// state has been entered.
						AssignBonusRestoreReels(StateMachine.MakeRequest.CurrentResponse);
					});
				
				foreach (var system in systems)
				{
					system.Unregister();
				}
			};
			
			// Subscribed before StateMachine.ToBonus so the handler is already attached when the
			// state is entered.
			StateMachine.Bonus.Entered += unregisterBreakingSystem;
            
			StateMachine.ToBonus();
		}

        protected override void AssignBonusRestoreReels(SpinResponseEx response)
		{
			for (int engineIndex = 0; engineIndex < ConfigComponent.EnginesCount; engineIndex++)
			{
				var reelEngine = ReelEngineComponent.ReelEngines[engineIndex];
				
				// Inactive engines keep whatever they show; only active fields are stopped on the
				// response symbols.
				if (!reelEngine.Active ) 
					continue;

                var subViewReels = ExtractSubViewReels(engineIndex, response.ViewReels, true);
				// The loop runs over SlotColumns, so the extracted window must have at least that
				// many reels.
				for (int reelIndex = 0; reelIndex < ConfigComponent.SlotsParams[engineIndex].SlotColumns; reelIndex++)
				{
					reelEngine.Stop(reelIndex, subViewReels[reelIndex]);
				}

				// A zero-time update applies the stops at once instead of waiting for the next
				// frame.
				reelEngine.Update(new GameTime(0, TimeSpan.Zero, TimeSpan.Zero));
			}
		}

        protected override bool HandleEvent(IEvent e)
		{
            if (e.IsSimpleEvent("ProcessMultiEngineNext"))
            {
                // Re-splits the last response as if the next game's fields were already in place;
                // the event still goes on to the base handler.
                ProccessMultiEngine(CurrentResponse, GameFieldMode.NextGameField);
            }

			return base.HandleEvent(e);
		}

		protected override async Task AnalyzeResponseTrackMultisession(SpinResponseEx currentResponse)
		{
			// The holder and the engine flags are refreshed before base analysis, so the base code
			// sees this response's per-engine data.
			ProccessMultiEngine(currentResponse);

			await base.AnalyzeResponseTrackMultisession(currentResponse);
		}

		private enum GameFieldActivity
		{
			ActiveOnStartSlot,
			CurrentActive,
			CurrentNotActive,
			NextActiveToActive,
			NextNotActiveToNotActive,
			NextActiveToNotActive,
			NextNotActiveToActive
		}

		private GameFieldActivity GetGameFieldActivity(GameFieldMode gameFieldMode, bool isCurrentActive, bool isNextActive, bool isStartSlot)
		{
			// At slot start the mode is ignored and only the next-field flag counts.
			if (isStartSlot)
			{
				return GetGameFieldActivityOnStartSlot(isNextActive);
			}

			if (gameFieldMode == GameFieldMode.CurrentGameField)
			{
				if (!isCurrentActive)
				{
					return GameFieldActivity.CurrentNotActive;
				}

				return GameFieldActivity.CurrentActive;
			}

			// For a field that was inactive but will be active, every earlier check fails and the
			// last case, NextNotActiveToActive, is returned.
			if (gameFieldMode == GameFieldMode.NextGameField)
			{
				if (isCurrentActive && isNextActive)
				{
					return GameFieldActivity.NextActiveToActive;
				}
				if (!isCurrentActive && !isNextActive)
				{
					return GameFieldActivity.NextNotActiveToNotActive;
				}
				if (isCurrentActive && !isNextActive)
				{
					return GameFieldActivity.NextActiveToNotActive;
				}

				return GameFieldActivity.NextNotActiveToActive;
			}

			// Only reached for a mode other than current or next.
			throw new ArgumentException();
		}

		private GameFieldActivity GetGameFieldActivityOnStartSlot(bool isNextActive)
		{
			// A field that will not be active at start is handled like a currently inactive one
			// and gets placeholder reels.
			if (!isNextActive)
			{
				return GameFieldActivity.CurrentNotActive;
			}

			return GameFieldActivity.ActiveOnStartSlot;
		}

		protected void ProccessMultiEngine(SpinResponseEx spinResponseEx, GameFieldMode gameFieldMode = GameFieldMode.CurrentGameField)
        {
			// The holder arrays are reset to null and false, so an engine that the switch does not
			// fill has no leftover data from the previous response.
			Array.Clear(ResponseHolder.SubViewReels, 0, ResponseHolder.SubViewReels.Length);
			Array.Clear(ResponseHolder.SubWinLines, 0, ResponseHolder.SubWinLines.Length);
			Array.Clear(ResponseHolder.ActiveEnginesFromResponse, 0, ResponseHolder.ActiveEnginesFromResponse.Length);

            for (int engineIndex = 0; engineIndex < ConfigComponent.EnginesCount; engineIndex++)
            {
                var subViewReels = ExtractSubViewReels(engineIndex, spinResponseEx.ViewReels, false);
                bool isCurrentActive = IsEngineActive(engineIndex, subViewReels, spinResponseEx, GameFieldMode.CurrentGameField);
                bool isNextActive = IsEngineActive(engineIndex, subViewReels, spinResponseEx, GameFieldMode.NextGameField);
                // In next-field mode an engine that was active but will not be active is flagged
                // inactive, leaves the switch as NextActiveToNotActive and gets the -1
                // placeholder.
                bool isActive = gameFieldMode == GameFieldMode.CurrentGameField ? isCurrentActive : isNextActive;

				var isStartGame = spinResponseEx is StartGameResponseEx;

				ResponseHolder.ActiveEnginesFromResponse[engineIndex] = isActive;
                // The holder flag and the reel engine flag are always set to the same value.
                ReelEngineComponent.ReelEngines[engineIndex].Active = isActive;
				switch (GetGameFieldActivity(gameFieldMode, isCurrentActive, isNextActive, isStartGame))
				{
					case GameFieldActivity.ActiveOnStartSlot:
						PrepareViewReelsForStartSlot(engineIndex, spinResponseEx.ViewReels, spinResponseEx.WinLines, spinResponseEx);
						break;
					case GameFieldActivity.CurrentActive:
					case GameFieldActivity.NextActiveToActive:
						ResponseHolderTakeViewReelActive(engineIndex, spinResponseEx.ViewReels, spinResponseEx.WinLines);
						break;
					case GameFieldActivity.CurrentNotActive:
					case GameFieldActivity.NextNotActiveToNotActive:
					case GameFieldActivity.NextActiveToNotActive:
						ResponseHolderTakeViewReelNotActive(engineIndex);
						// The holder now holds the placeholder grid, so the replacer, if any,
						// edits that shared grid.
						CorrectNotActiveViewReels(ResponseHolder.SubViewReels[engineIndex], engineIndex, spinResponseEx);
						break;
					case GameFieldActivity.NextNotActiveToActive:
						PrepareViewReelForNextReel(engineIndex, spinResponseEx.ViewReels, spinResponseEx.WinLines, spinResponseEx);
						break;
				}
            }
        }

		protected void ResponseHolderTakeViewReelActive(int engineIndex, List<List<int>> viewReels, List<Line> winLines)
		{
			ResponseHolder.SubViewReels[engineIndex] = ExtractSubViewReels(engineIndex, viewReels, false);
			ResponseHolder.SubWinLines[engineIndex] = ExtractSubWinLines(engineIndex, winLines);
		}

		private void ResponseHolderTakeViewReelNotActive(int engineIndex)
		{
			ResponseHolder.SubViewReels[engineIndex] = _emptyReels[engineIndex];
			ResponseHolder.SubWinLines[engineIndex] = new List<Line>(0);
		}

		protected virtual void PrepareViewReelsForStartSlot(int engineIndex, List<List<int>> viewReels,  List<Line> winLines, SpinResponseEx spinResponseEx)
		{
			ResponseHolderTakeViewReelActive(engineIndex, viewReels, winLines);
			// The array element is passed by ref, so an override can swap in a new list and the
			// holder sees it.
			CorrectSubViewReelsOnStartSlot(ref ResponseHolder.SubViewReels[engineIndex], engineIndex, spinResponseEx);
		}

		protected virtual void PrepareViewReelForNextReel(int engineIndex, List<List<int>> viewReels, List<Line> winLines, SpinResponseEx spinResponseEx)
		{
			ResponseHolderTakeViewReelActive(engineIndex, viewReels, winLines);
			// Same as the start-slot path, but it uses the field-switch replacer for a field that
			// is about to become active.
			CorrectSubViewReelsOnNextReel(ref ResponseHolder.SubViewReels[engineIndex], engineIndex, spinResponseEx);
		}

		protected virtual void CorrectSubViewReelsOnStartSlot(ref List<List<int>> subViewReels, int engineIndex, SpinResponseEx spinResponseEx)
		{
			IconReplacerOnStartSlot?.TryReplaceIcons(new IconReplaceContext(subViewReels, spinResponseEx, ReelEngineComponent));
		}

		protected virtual void CorrectSubViewReelsOnNextReel(ref List<List<int>> subViewReels, int engineIndex, SpinResponseEx spinResponseEx)
		{
			IconReplacerOnGameFieldsSwitch?.TryReplaceIcons(new IconReplaceContext(subViewReels, spinResponseEx, ReelEngineComponent));
		}

		protected virtual List<List<int>> ExtractSubViewReels(int index, List<List<int>> viewReels, bool isBonusRestore)
		{
			// The bonus-restore flag is not used here; it is available to overrides that need a
			// different extraction while restoring.
			return ReelEngineComponent.ExtractSubViewReels(index, viewReels);
		}

		private void CorrectNotActiveViewReels(List<List<int>> subViewReels, int engineIndex, SpinResponseEx spinResponseEx)
		{
			// With no replacer set, an inactive field keeps the plain -1 placeholder and no
			// entities are touched.
			if (IconReplacerForNotActiveViewReels == null)
			{
				return;
			}

			IconReplacerForNotActiveViewReels.TryReplaceIcons(new IconReplaceContext(subViewReels, spinResponseEx, ReelEngineComponent, engineIndex));
			// After the replacement, the reel engine's icon entities are redrawn from the edited
			// grid so that the display matches the holder.
			new ReplaceIconsEntitiesOnViewReelsCommand(ReelEngineComponent.ReelEngines[engineIndex], subViewReels).Execute();
		}

		private List<Line> ExtractSubWinLines(int index, List<Line> winLines)
		{
			return ConfigComponent.ReelMappings[index].ExtractSubWinLines(winLines);
		}

		private bool IsEngineActive(int index, List<List<int>> subViewReels, SpinResponseEx spinResponseEx, GameFieldMode gameFieldMode)
		{
			if (gameFieldMode == GameFieldMode.CurrentGameField)
			{
				// Current mode asks whether the field was active for this response, next mode asks
				// whether it will be; the window parameter is not read.
				return ReelEngineComponent.WasActiveGameField(index, spinResponseEx);
			}

			if (gameFieldMode == GameFieldMode.NextGameField)
			{
				return ReelEngineComponent.WillBeActiveGameField(index, spinResponseEx);
			}
			
			throw new ArgumentException($"Called method IsEngineActive with game field mode : {gameFieldMode}");
		}
	}
}
