/*
 * Builds the timed action plans that play win lines, wilds, scatters and their sounds after a
 * spin, on top of the regular-wild builder. When the big-video flag is set, the regular, free-spin
 * and auto-spin builders ask the stack detector for a super stack in the current spin response. If
 * that stack is valid, each of them adds a start step and a stop step around its plan: the start
 * step plays the big video, loops the additional stack icons and plays the stack icon's sound, and
 * the stop step undoes all three. Free-spin and scatter wins share CreateSequenceLinesAnimation,
 * which adds one blink and delays the scatter sound whenever free wild icons sit on winning lines.
 */
namespace BRITEVEX.Machines.Slots.Games.Game323 {
	using System.Collections.Generic;
	using System.Linq;
	using Games.Common;
	using Games.Common.BigVideo;
	using BigVideoActivator = Games.Common.BigVideo.BigVideoActivator;
	using Evtero;
	using Evtero.Actions;
	using Evtero.Entities;
	using Evtero.Scene;
	using ReelsEngine;
	using ReelsEngine.BaseGame;
	using ReelsEngine.BaseGame.Config;
	using ReelsEngine.BaseGame.ReelNetAPI;
	using ReelsEngine.BaseGame.StateMachine.States;
	using ReelsEngine.Lines;
	using ReelsEngine.ReelsSceneObjects;
	using BRITEVEX.Machines.Networking.Model;
	
	internal class CelticShoresActionPlanBuilder : RegularWildActionPlanBuilder {
		/// <summary>
		/// The component passes null here and for _stackDetector when big video is off. Every use
		/// of either sits behind _isBigVideoEnabled.
		/// </summary>
		private readonly BigVideoActivator _videoActivator;
		/// <summary>
		/// Supplies CurrentResponse, the spin response that the stack detector inspects for a super
		/// stack.
		/// </summary>
		private readonly MakeRequest<SpinResponseEx> _makeRequest;
		private readonly BaseSoundSceneObject _scatterSound;
		private readonly ResponseSuperStackDetector _stackDetector;
		private readonly bool _isBigVideoEnabled;
		/// <summary>
		/// Delay that keeps the wild phase at least as long as the free wild animation and holds
		/// the scatter sound back by the same amount.
		/// </summary>
		private readonly float _wildDuration;
		private readonly IIconModel _iconModel;
		
		public CelticShoresActionPlanBuilder(ReelEngine engine, ReelsEngine.Lines.ILineModel lineModel, IReelsLinesObject lineRenderer, 
				FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, 
				List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator,
				BigVideoActivator videoActivator, MakeRequest<SpinResponseEx> makeRequest, IIconModel iconModel, ResponseSuperStackDetector stackDetector,
				bool isBigVideoEnabled) 
				: base (engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, 
						featureActivator, wildIcons, scatterIcons, wildEnumerator) {
			_videoActivator = videoActivator;
			_makeRequest = makeRequest;
			_iconModel = iconModel;
			// Read once at construction from the free wild icon's entry in the engine's icon
			// model, so later changes to that action's duration are not picked up.
			_wildDuration = engine.IconModel.Icon(0, CelticShoresConstants.FREE_WILD_INDEX).Actions[string.Empty].Duration;
			_scatterSound = engine.IconModel.GetIconSound(1);
			_stackDetector = stackDetector;
			_isBigVideoEnabled = isBigVideoEnabled;
		}
		
		/// <summary>
		/// With big video on, this builds a repeating plan of its own; otherwise it returns the
		/// base builder's plan unchanged.
		/// </summary>
		public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds) {
			if (_isBigVideoEnabled) {
				// Looked up once for the whole plan. An invalid description turns every
				// super-stack step below into an EmptyAction, which leaves only the line animation
				// and the line sound.
				var superStack = _stackDetector.GetSuperStack(_makeRequest.CurrentResponse);
				//WAM line should not be cutted.
				var data = new AnimationLinesData();
				var dataItem = new AnimationLinesDataItem();
				// First batch holds all paylines together. Entries with LineIndex 0 are skipped
				// and the rest are shifted by one, so LineIndex 3 reads GetLine(2).
				foreach (var line in winLines.Where(line => line.LineIndex != 0)) {
					dataItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
				}
				data.Add(dataItem);
				
				// After the combined batch, each winning payline gets one more item from
				// MakeExcludedLineDataItem.
				foreach (var line in winLines.Where(p => p.LineIndex != 0)) {
					dataItem = MakeExcludedLineDataItem(line, viewReels, -1);
					data.Add(dataItem);
				}
				
				// Each repeat runs the stack start step (which first stops the start-spin sound),
				// then the stack stop step, then the line animations. In parallel, the line sound
				// waits one video duration when a stack exists, and the trailing stop step runs
				// once more after the parallel block ends.
				var actions = new List<AbstractIntervalAction> {
					new ParallelAction(
						new RepeatAction(
							new SeriesAction(
								GetSuperStackAction(new SequenceAction(
									ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()),
									GetSuperStackStartAction(superStack)),
									superStack),
								GetSuperStackAction(GetSuperStackStopAction(superStack), superStack),
								ActionPlans.Line.StartLineAnimations(engine, lineRenderer, data, animationName, 
										config.BlinkDuration, config.BlinkIterations,
										WildIcons, WildEnumerator, viewReels,
										wildActivator))),
						new SeriesAction(
							GetSuperStackDelay(superStack),
							GetStartLineSoundAction(data, config, sounds))),
					GetSuperStackAction(GetSuperStackStopAction(superStack), superStack)};
				return new SequenceAction(actions);
			}
			return base.BuildRegularLineAnimation(winLines, viewReels, config, sounds);
		}
		
		/// <summary>
		/// Returns baseAction only for a valid stack and an EmptyAction otherwise, so a wrapped
		/// step such as stopping the start-spin sound is skipped when there is no stack.
		/// </summary>
		private static AbstractIntervalAction GetSuperStackAction(AbstractIntervalAction baseAction, SuperStackDescription stack) {
			return stack.IsValid ? baseAction : new EmptyAction();
		}
		
		/// <summary>
		/// The timed EmptyAction makes this ParallelAction last at least the video's
		/// AnimationDuration. Meanwhile the additional stack icons loop their repeated animation
		/// and the stack icon's sound plays.
		/// </summary>
		private AbstractIntervalAction GetSuperStackStartAction(SuperStackDescription superStack) {
			if (!superStack.IsValid) {
				return new EmptyAction();
			}

			var items = new List<AbstractIntervalAction>();
			
			var parameters = new BigVideoParameters(superStack, false);
			float duration = _videoActivator.AnimationDuration();
			items.Add(new EmptyAction().WithDuration(duration));
			items.AddRange(superStack.AdditionalIcons.Select(icon => 
					ActionPlans.Line.StartAnimationOnIcon(engine, icon.ReelId, icon.RowId, "repeated")));
			items.Add(ActionPlans.Sounds.Play(_iconModel.GetIconSound(superStack.IconId)));

			var result = new ParallelAction(items);
			
			// The video starts when the action begins running, not when the plan is built.
			result.Beginning += () => _videoActivator.Start(parameters);
			return result;
		}
		
		/// <summary>
		/// Waits one video duration, or takes no time for an invalid stack, so that the line sound
		/// holds until the video has played.
		/// </summary>
		private AbstractIntervalAction GetSuperStackDelay(SuperStackDescription superStack) {
			if (!superStack.IsValid) {
				return new EmptyAction();
			}
			
			float duration = _videoActivator.AnimationDuration();
			return new EmptyAction().WithDuration(duration);
		}
		
		/// <summary>
		/// Counterpart of the start step: it stops the video, the repeated animations on the
		/// additional icons and the stack icon's sound together.
		/// </summary>
		private AbstractIntervalAction GetSuperStackStopAction(SuperStackDescription superStack) {
			if (!superStack.IsValid) {
				return new EmptyAction();
			}
			
			var parameters = new BigVideoParameters(superStack, false);
			var baseAction = new FuncAction(() => _videoActivator.Stop(parameters), true);
			var items = new List<AbstractIntervalAction> {baseAction};
			items.AddRange(superStack.AdditionalIcons.Select(icon => 
					ActionPlans.Line.StopAnimationOnIcon(engine, icon.ReelId, icon.RowId, "repeated")));
			items.Add(ActionPlans.Sounds.Stop(_iconModel.GetIconSound(superStack.IconId)));
			return new SeriesAction(new EmptyAction().WithDuration(0f), new ParallelAction(items));
		}
		
		/// <summary>
		/// With no wins this returns a plain NoWinDelay, even when a super stack exists. Otherwise
		/// it runs the shared line sequence, preceded by the stack start and stop steps when big
		/// video is on and a stack was found.
		/// </summary>
		public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds) {
			if (winLines.Count == 0) {
				return ActionPlans.Delay(config.NoWinDelay);
			}
			var data = CreateWinLinesAnimation(winLines);
			var baseAction = CreateSequenceLinesAnimation(winLines, viewReels, config, sounds, data, false);
			
			if (_isBigVideoEnabled) {
				var superStack = _stackDetector.GetSuperStack(_makeRequest.CurrentResponse);
				if (!superStack.IsValid) {
					return baseAction;
				}
				// The start step holds for the video duration, and the stop step then removes the
				// video before any line animation begins.
				return new SequenceAction(
					GetSuperStackStartAction(superStack), 
					GetSuperStackStopAction(superStack), 
					baseAction);
			}

			return baseAction;
		}
		
		/// <summary>
		/// Wraps the base auto-spin plan the same way as free spins, but with no empty-win shortcut
		/// of its own.
		/// </summary>
		public override AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds) {
			var baseAction = base.BuildAutoSpinsLineAnimation(winLines, viewReels, config, sounds);
			if (_isBigVideoEnabled) {
				var superStack = _stackDetector.GetSuperStack(_makeRequest.CurrentResponse);
				if (!superStack.IsValid) {
					return baseAction;
				}
				return new SequenceAction(
					GetSuperStackStartAction(superStack), 
					GetSuperStackStopAction(superStack), 
					baseAction);
			}

			return baseAction;
		}
		
		/// <summary>
		/// Adds a scatter-icon batch after the payline batch and runs the shared sequence with the
		/// scatter sound switched on.
		/// </summary>
		public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, 
				ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds) {
			var data = CreateWinLinesAnimation(winLines);
			CreateScatterIconsAnimation(winLines, viewReels, data);
			
			return CreateSequenceLinesAnimation(winLines, viewReels, config, sounds, data, true);
		}
		
		private AbstractIntervalAction CreateSequenceLinesAnimation(
				IEnumerable<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds, AnimationLinesData data,
				bool isScatter) {
			var wildEntities = CreateWildsAnimations(winLines, viewReels);
			
			// Any free wild on a winning line adds one blink iteration and delays the scatter
			// sound by _wildDuration. For example, BlinkIterations 3 with such a wild blinks 4
			// times.
			bool isWildActivated = 0 < wildEntities.Count;
			float wildActivationDelay = isWildActivated ? _wildDuration : 0;
			// For scatter wins, after the wild delay, this stops the start-spin and win sounds
			// before playing the scatter sound; non-scatter plans get an EmptyAction.
			var scatterSoundAction = isScatter 
			                 ? new SequenceAction(ActionPlans.Delay(wildActivationDelay),
											ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()), ActionPlans.Sounds.Stop(sounds.GetWinSound()),
											ActionPlans.Sounds.Play(this._scatterSound)) 
					: (AbstractIntervalAction) new EmptyAction();
			// Order matters: the win sound starts, then wilds, line blinking and the scatter sound
			// run in parallel, then the win sound and wild animations stop and the lines are
			// cleared. The wild list is built before the plan, so both FuncActions act on the same
			// entities.
			var actions = new List<AbstractIntervalAction> {
					ActionPlans.Sounds.Play(sounds.GetWinSound()),						
					new ParallelAction(ActionPlans.Delay(wildActivationDelay),
							new FuncAction(() => {
								foreach (var wild in wildEntities) {
									engine.StartAnimation(wild);
								}
							}),
							ActionPlans.Line.StartLineAnimations(engine, lineRenderer, data, animationName, 
									config.BlinkDuration, isWildActivated ? config.BlinkIterations + 1 : config.BlinkIterations, 
									WildIcons, WildEnumerator, viewReels,
									wildActivator),
							scatterSoundAction),
					ActionPlans.Sounds.Stop(sounds.GetWinSound()),
					new FuncAction(() => {
						foreach (var wild in wildEntities) {
							engine.StopAnimation(wild);
						}
					}), ActionPlans.Line.ClearLines(lineRenderer),
					};
			return new SequenceAction(actions);
		}
		
		/// <summary>
		/// Uses only the first LineIndex 0 entry whose first cell holds a scatter icon, and gives
		/// each of its cells a yellow symbol outline plus an icon entry. An item is added to data
		/// even when no such line exists.
		/// </summary>
		private void CreateScatterIconsAnimation(IEnumerable<Line> winLines, List<List<int>> viewReels, 
				AnimationLinesData data) {
			var dataItem = new AnimationLinesDataItem();
			
			var line = winLines.FirstOrDefault(p => p.LineIndex == 0 && ScatterIcons.Contains(viewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount]));
			if (line != null && line.IconsIndexes != null) {
				foreach (var iconIndex in line.IconsIndexes) {
					dataItem.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(iconIndex).Line));
					
					// Flat icon indexes run row by row across the reels: with 5 reels, index 7 is
					// reel 2, row 1.
					int reelIndex = iconIndex % reelCount;
					int rowIndex = iconIndex / reelCount;
	
					int icon = viewReels[reelIndex][rowIndex];
					dataItem.IconsBatch.Add(new IconIndex(reelIndex, rowIndex, icon, true));
				}
			}
			data.Add(dataItem);
		}
		
		private AnimationLinesData CreateWinLinesAnimation(IEnumerable<Line> winLines) {
			var data = new AnimationLinesData();
			var dataItem = new AnimationLinesDataItem();
			foreach (var line in winLines.Where(line => line.LineIndex != 0)) {
				dataItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
			}
			data.Add(dataItem);
			return data;
		}
		
		/// <summary>
		/// Collects the stopped entity of every cell that shows FREE_WILD_INDEX on any win line.
		/// </summary>
		private List<Entity> CreateWildsAnimations(IEnumerable<Line> winLines, List<List<int>> viewReels) {
			var result = new List<Entity>();
			foreach (var winLine in winLines) {
				foreach (int iconIndex in winLine.IconsIndexes) {
					int reelIndex = iconIndex % reelCount;
					int rowIndex = iconIndex / reelCount;
	
					int icon = viewReels[reelIndex][rowIndex];
	
					if (CelticShoresConstants.FREE_WILD_INDEX == icon) {
						var wild = engine.GetStopedEntity(reelIndex, rowIndex);
						// A cell that lies on several win lines is added only once.
						if (!result.Contains(wild)) {
							result.Add(wild);
						}
					}
				}
			}
			return result;
		}
	}
}
