/*
 * Builds timed action plans for a cascading reel machine: staggered reel start and stop, exploding
 * winning icons with refills that fall into the gaps, and win-line animations with their sounds.
 * Start, stop and landing-sound plans pair a scripted sequence with a wait that only an engine
 * event (EntityAccelerated or EntityStoped) can end. The handlers are subscribed when the plan is
 * built, not when it runs, and each one unsubscribes itself once its condition is met. Entity
 * lookups, such as those in ExplodeIconsOnReel and CollectBangAnimationActions, also happen at
 * build time. So a bang plan reflects the reel state as it was when it was built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Entities;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Components;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.SlotModel;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine;
using ActionPlansLine = ReelsEngine.BaseGame.ActionPlans.Line;

namespace BRITEVEX.Machines.Slots.FreeFallSlot
{
	class FreeFallActionPlanBuilder : BaseActionPlanBuilder
	{
		/// <summary>
		/// Animation name that is started on icons during a regular line win and stopped again once
		/// the line batches are done.
		/// </summary>
		private const string RepeatedAnimName = "repeated";

		private readonly FreeFallReelsEngine _engine;
		private readonly FastString _bangAnimName;
		/// <summary>
		/// Pause between successive move commands on one reel while icons fall.
		/// </summary>
		private readonly float _fallDelay;
		/// <summary>
		/// Used only by SwapDrawOrder, to exchange draw order with the line renderer.
		/// </summary>
		private readonly IReelsIconsObject _animRenderer;

		protected FreeFallReelsEngine Engine
		{
			get { return _engine; }
		}

		protected FastString BangAnimName
		{
			get { return _bangAnimName; }
		}

		protected float FallDelay
		{
			get { return _fallDelay; }
		}

		public FreeFallActionPlanBuilder(FreeFallReelsEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, IReelsIconsObject animRenderer, FastString animationName, FastString bangAnimName, float fallDelay, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator)
			: base(engine, lineModel, lineRenderer, animationName,  anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
		{
			_engine = engine;
			_bangAnimName = bangAnimName;
			_fallDelay = fallDelay;
			_animRenderer = animRenderer;
		}

		/// <summary>
		/// Starts one reel. After reel*SpinStartDelay it starts the entities from the last row to
		/// row 0, SpinStartDelay apart. For example, reel 2 with a delay of 0.1 and 3 rows starts
		/// rows 2, 1 and 0 at 0.2, 0.3 and 0.4. A parallel wait holds the plan until every row
		/// entity of this reel reports it has accelerated.
		/// </summary>
		private AbstractIntervalAction StartReel(int reel, ISpinConfig config)
		{
			var list = new List<AbstractIntervalAction>
			           	{
			           		new EmptyAction() {Duration = reel*config.SpinStartDelay}
			           	};
			for (var line = Engine.ReelConfig.LineCount - 1; line >= 0; line--)
			{
				// Copy of the loop variable, so that each lambda captures its own row.
				var closereLine = line;
				list.Add(new FuncAction(() => { Engine.StartEntity(reel, closereLine, new Vector2D(0, config.SpinSpeed), config.AccelerationDuration); }, true));
				list.Add(new EmptyAction() {Duration = config.SpinStartDelay});
			}
			var wait = new EmptyAction();
			// This is not a real time: the wait is finished by the End() call in the handler
			// below.
			wait.Duration = Single.NegativeInfinity;
			int countEntityInReel = Engine.ReelConfig.LineCount;
			Action<Entity> onEntityAccelerated = null;
			// Ignores entities of other reels and counts down from LineCount. After the last one
			// it ends the wait and removes itself from the event. If fewer events arrive, the wait
			// never ends and the handler stays attached.
			onEntityAccelerated = entity =>
			                          	{
			                          		var reelIndex = Engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
			                          		var entityReelIndex = entity.Get<int>(reelIndex);
			                          		if (entityReelIndex != reel)
			                          		{
			                          			return;
			                          		}
			                          		countEntityInReel--;
			                          		if (countEntityInReel == 0)
			                          		{
			                          			wait.End();
			                          			Engine.EntityAccelerated -= onEntityAccelerated;
			                          		}
			                          	};
			Engine.EntityAccelerated += onEntityAccelerated;

			return new ParallelAction(wait, new SequenceAction(list));
		}

		/// <summary>
		/// Clears any drawn lines, starts the looping spin sound, then starts all reels in
		/// parallel. Each reel's own delay makes the start cascade from reel to reel.
		/// </summary>
		public override AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig)
		{
			var list = new List<AbstractIntervalAction>();
			for (int reel = 0; reel < Engine.ReelConfig.ReelCount; reel++)
			{
				var reelClosure = reel;
				list.Add(StartReel(reelClosure, config));
			}

			return new SequenceAction
			       	{
			       		ActionPlansLine.ClearLines(lineRenderer),
			       		ActionPlans.Sounds.PlayLooping(sounds.GetStartSpinSound()),
			       		new ParallelAction(list)
			       	};
		}

		/// <summary>
		/// Mirror of StartReel that uses SpinStopDelay. Each row's entity is stopped on
		/// winTapes[row], so winTapes needs at least LineCount entries. The reel's stop sound is
		/// queued after the last stop command, and the plan ends when all LineCount entities of
		/// this reel have raised EntityStoped.
		/// </summary>
		protected AbstractIntervalAction StopReel(int reel, List<int> winTapes, ISpinConfig config, IReelSoundModel sounds)
		{
			var list = new List<AbstractIntervalAction>();
			list.Add(new EmptyAction() {Duration = reel*config.SpinStopDelay});
			for (var line = Engine.ReelConfig.LineCount - 1; line >= 0; line--)
			{
				var closereLine = line;
				list.Add(new FuncAction(() => { Engine.StopEntity(reel, closereLine, winTapes[closereLine]); }, true));
				list.Add(new EmptyAction() {Duration = config.SpinStopDelay});
			}

			list.Add(ActionPlans.Sounds.Play(sounds.GetStopReelSound(reel)));

			var wait = new EmptyAction();
			wait.Duration = Single.NegativeInfinity;
			int countEntityInReel = Engine.ReelConfig.LineCount;
			Action<Entity> onEntityStoped = null;
			onEntityStoped = entity =>
			                 	{
			                 		var reelIndex = Engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
			                 		var entityReelIndex = entity.Get<int>(reelIndex);
			                 		if (entityReelIndex != reel)
			                 		{
			                 			return;
			                 		}
			                 		countEntityInReel--;
			                 		if (countEntityInReel == 0)
			                 		{
			                 			wait.End();
			                 			Engine.EntityStoped -= onEntityStoped;
			                 		}
			                 	};
			Engine.EntityStoped += onEntityStoped;

			return new ParallelAction(wait, new SequenceAction(list));
		}

		/// <summary>
		/// Refills one reel after the cells in lines were hidden. Surviving entities move toward
		/// larger row indices by the number of removed rows beneath them, and the hidden entities
		/// are reused to fill the freed rows starting at 0. Each move first sets the icon index
		/// from newViewReels.
		/// </summary>
		protected AbstractIntervalAction ExplodeIconsOnReel(int reel, int[] lines, float fallDelay, List<List<int>> newViewReels, ISpinConfig config, IReelSoundModel sounds)
		{
			var maxVelocity = new Vector2D(0, config.SpinSpeed);
			// Sorts descending so that lines[0] is the largest removed row, where the scan starts.
			Array.Sort(lines, (x, y) => y - x);
			var list = new List<AbstractIntervalAction>();
			// Captures the hidden entities in that descending order before any move, because after
			// the moves their rows are reused.
			var hiden = lines.Select(t => Engine.GetStopedEntity(reel, t)).ToList();
			// Counts the removed rows met so far. Example with 4 rows and lines {3,1}: row 2 goes
			// to 3, row 1 is skipped (the count becomes 2), and row 0 goes to 2.
			int hiddenOffset = 1;
			int currentLine = 1;
			Entity fallingEntity = null;

			for (int i = (lines[0] - 1); i >= 0; i--)
			{
				if ((currentLine < lines.Length) && (i == lines[currentLine]))
				{
					hiddenOffset++;
					currentLine++;
					continue;
				}
				var entity = Engine.GetStopedEntity(reel, i);
				if (fallingEntity == null)
				{
					fallingEntity = entity;
				}
				var path = i + hiddenOffset;
				list.Add(new FuncAction(() =>
				                        	{
				                        		Engine.IconEnumerator.SetWinIndex(reel, path, newViewReels[reel][path]);
				                        		Engine.MoveEntityTo(entity, path, maxVelocity);
				                        	}, true));
				list.Add(new EmptyAction() {Duration = fallDelay});
			}
			// Continuing the example, the offset counts back down. The entity from row 3 fills row
			// 1 and the one from row 1 fills row 0, so rows 0 and 1 receive the new icons.
			for (int i = 0; i < hiden.Count; i++)
			{
				var closure = i;
				hiddenOffset--;
				var path = hiddenOffset;
				// The first entity given a move drives the landing sound. The hidden entities are
				// used only when no surviving entity moves.
				if (fallingEntity == null)
				{
					fallingEntity = hiden[closure];
				}
				list.Add(new FuncAction(() =>
				                        	{
				                        		Engine.IconEnumerator.SetWinIndex(reel, path, newViewReels[reel][path]);
				                        		Engine.MoveEntityTo(hiden[closure], path, maxVelocity);
				                        	}, true));
				list.Add(new EmptyAction() {Duration = fallDelay});
			}

			// The as-cast gives null for any other sound model type, and GetFallingSoundAction
			// then returns an empty action with no landing sound.
			list.Add(GetFallingSoundAction(fallingEntity, reel, sounds as DefaultReelSoundModel));

			return new SequenceAction(list);
		}

		/// <summary>
		/// Returns a wait that lasts until the given entity raises EntityStoped. At that point the
		/// handler detaches, plays that reel's stop sound if there is one, and sets Skip on the
		/// wait.
		/// </summary>
		private AbstractIntervalAction GetFallingSoundAction(Entity firstFallingEntity, int reel, IReelSoundModel sounds)
		{
			if (firstFallingEntity == null || sounds == null)
			{
				return new EmptyAction();
			}
			var wait = new WaitAction();
			Action<Entity> action = null;
			action = entity =>
			         	{
			         		if (!entity.Equals(firstFallingEntity))
			         		{
			         			return;
			         		}
			         		Engine.EntityStoped -= action;
			         		var sound = sounds.GetStopReelSound(reel);
			         		if (sound != null)
			         		{
			         			sound.Play();
			         		}
			         		wait.Skip = true;
			         	};
			Engine.EntityStoped += action;
			return wait;
		}

		/// <summary>
		/// Splits each winning icon index into reel = index % ReelCount and row = index /
		/// ReelCount. With 5 reels, index 7 is reel 2, row 1. Reels without wins stay null and are
		/// skipped. The plan plays the explode sound and all bang animations in parallel, then the
		/// falls of all affected reels in parallel.
		/// </summary>
		public virtual AbstractIntervalAction BuildBangAnimation(List<Line> winLines, List<List<int>> oldViewReels, List<List<int>> newViewReels, ISpinConfig config, IReelSoundModel sounds)
		{
			var reels = new SetArray<int>[Engine.ReelConfig.ReelCount];
			foreach (var line in winLines)
			{
				foreach (var iconIndex in line.IconsIndexes)
				{
					var i = (iconIndex % Engine.ReelConfig.ReelCount);
					var j = (iconIndex / Engine.ReelConfig.ReelCount);
					if (reels[i] == null)
					{
						reels[i] = new SetArray<int>();
					}
					reels[i].Add(j);
				}
			}

			var list = new List<AbstractIntervalAction>();

			var legacyAnimationList = CollectBangAnimationActions(oldViewReels, reels);
			if (legacyAnimationList.Count > 0)
			{
				// The icon model is cast to FreeFallIconModel, and the sound is picked by the id
				// GetMaxIconId returns, which is -1 when only wilds won.
				var explodeReelSound = (Engine.IconModel as FreeFallIconModel).GetExplodeSound(GetMaxIconId(winLines, oldViewReels));
				list.Add(ActionPlans.Sounds.Play(explodeReelSound));
				list.Add(new ParallelAction(legacyAnimationList));
			}

			var endSlideList = new List<AbstractIntervalAction>();
			for (int i = 0; i < Engine.ReelConfig.ReelCount; i++)
			{
				if (reels[i] == null)
				{
					continue;
				}
				endSlideList.Add(ExplodeIconsOnReel(i, reels[i].Array, FallDelay, newViewReels, config, sounds));
			}
			list.Add(new ParallelAction(endSlideList));

			if (list.Count == 0)
			{
				return new EmptyAction();
			}

			return new SequenceAction(list);
		}

		/// <summary>
		/// Builds one sequence per winning cell: start the bang animation, wait for its length,
		/// stop it, then hide the entity. The length comes from the bang action on the icon scene
		/// object for the old view's icon, and it is 0 when that action is not found.
		/// </summary>
		protected virtual List<AbstractIntervalAction> CollectBangAnimationActions(List<List<int>> oldViewReels, SetArray<int>[] reels)
		{
			var bangAnimationList = new List<AbstractIntervalAction>();
			for (var reel = 0; reel < Engine.ReelConfig.ReelCount; reel++)
			{
				var count = 0;
				while (reels[reel] != null && count < reels[reel].Array.Length)
				{
					var path = reels[reel].Array[count];
					float animationDuration = 0;
					var animList = new List<AbstractIntervalAction>();

					var iconSceneObject = engine.IconModel.Icon(0, oldViewReels[reel][path], true);
					AbstractIntervalAction achtungDuration;
					if (iconSceneObject != null && iconSceneObject.Actions.TryGetValue(BangAnimName, out achtungDuration))
					{
						animationDuration = achtungDuration.Duration;
					}
					animList.Add(ActionPlans.Line.StartAnimationOnIcon(engine, reel, path, BangAnimName));
					animList.Add(new EmptyAction() {Duration = animationDuration});

					// Looked up now, while the entity is still at this row, so the hide targets
					// the right entity.
					var hidenEntity = Engine.GetStopedEntity(reel, path);

					animList.Add(ActionPlans.Line.StopAnimationOnIcon(engine, reel, path, BangAnimName));
					animList.Add(new FuncAction(() => Engine.HideEntity(hidenEntity), true));

					bangAnimationList.Add(new SequenceAction(animList));
					count++;
				}
			}

			return bangAnimationList;
		}

		/// <summary>
		/// Takes the distinct winning cells, maps them to icon ids in viewReels, drops wilds and
		/// returns the smallest remaining id, or -1 if none remain.
		/// </summary>
		protected int GetMaxIconId(List<Line> winLines, List<List<int>> viewReels)
		{
			var indices = winLines.SelectMany(p => p.IconsIndexes).Distinct().ToList();
			var ids = indices.Select(p => viewReels[p%reelCount][p/reelCount]).Except(WildIcons);
			if (ids.Count() <= 0)
			{
				return -1;
			}
			return ids.Min();
		}

		/// <summary>
		/// Stops all reels in parallel, each on its column of viewReels, then fades out the looping
		/// spin sound.
		/// </summary>
		public override AbstractIntervalAction BuildStopRegularSpinPlan(List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
		{
			var stopList = new List<AbstractIntervalAction>();
			for (int reel = 0; reel < Engine.ReelConfig.ReelCount; reel++)
			{
				var reelClosure = reel;
				stopList.Add(StopReel(reelClosure, viewReels[reelClosure], config, sounds));
			}

			return new SequenceAction
			       	{
			       		new ParallelAction(stopList),
			       		ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())
			       	};
		}

		/// <summary>
		/// Builds the regular win sequence. It swaps the draw order, pauses the spin sound, and
		/// then runs three things together: blinking batch 0's lines, starting the repeated
		/// animation on animated icons of batches 1 and later, and playing the win sound. It then
		/// restores the draw order, blinks each later batch's lines and clears them, and finally
		/// stops the repeated animation on all icons of those batches.
		/// </summary>
		protected virtual AbstractIntervalAction LineAnimation(IReelsLinesObject renderer, AnimationLinesData animationData, float blinkDuration, int blinkIterations, IReelSoundModel sounds, List<List<int>> viewReels)
		{
			var animateFrame = ActionPlansLine.Blink(lineRenderer, blinkDuration, blinkIterations);
			var drawFrame = new List<AbstractIntervalAction>
			                	{
			                		new FuncAction(SwapDrawOrder, true)
			                 	};

			var regularAnimationList = new List<AbstractIntervalAction>();

			if (animationData[0].LinesBatch.Count > 0)
			{
				regularAnimationList.Add(ActionPlansLine.AddLinesToDraw(renderer, animationData[0].LinesBatch));
				regularAnimationList.Add(animateFrame);
			}

			var allLineInfo = new List<AbstractIntervalAction>();
			for (int batch = 1; batch < animationData.Count; batch++)
			{
				allLineInfo.AddRange(animationData[batch].IconsBatch.Where(p => p.IsAnimated).Select(p => ActionPlansLine.StartAnimationOnIcon(engine, p.Reel, p.Line, RepeatedAnimName)));
			}

			drawFrame.Add(ActionPlans.Sounds.Pause(sounds.GetStartSpinSound()));

			drawFrame.Add(new ParallelAction
			              	{
			              		new SequenceAction(regularAnimationList),
			              		new SequenceAction(allLineInfo),
			              		ActionPlans.Sounds.Play(sounds.GetWinSound()),
			              	});

			drawFrame.Add(new FuncAction(SwapDrawOrder, true));

			for (int batch = 1; batch < animationData.Count; batch++)
			{
				drawFrame.Add(ActionPlansLine.AddLinesToDraw(renderer, animationData[batch].LinesBatch));
				drawFrame.Add(animateFrame);
				drawFrame.Add(ActionPlansLine.ClearLines(renderer));
			}

			for (int batch = 1; batch < animationData.Count; batch++)
			{
				drawFrame.AddRange(animationData[batch].IconsBatch.Select(p => ActionPlansLine.StopAnimationOnIcon(engine, p.Reel, p.Line, RepeatedAnimName)));
			}

			var sequence = new SequenceAction(drawFrame);

			// The sound wait runs beside the sequence for the sequence's duration and is ended
			// when the sequence raises Done.
			var waitAction = new TimedAction(GetWaitSoundAction(sounds), sequence.Duration);
			sequence.Done += waitAction.End;
			if (drawFrame.Count > 0)
			{
				return new ParallelAction(sequence, waitAction);
			}
			return new EmptyAction();
		}

		/// <summary>
		/// Waits until the win sound's player reports it has finished, detaching that handler after
		/// one call. It then loops an icon-model sound around a plain WaitAction and stops that
		/// sound afterwards.
		/// </summary>
		private AbstractIntervalAction GetWaitSoundAction(IReelSoundModel sounds)
		{
			var list = new List<AbstractIntervalAction>();
			var sound = sounds.GetWinSound();
			WaitAction waitAction = new WaitAction();
			Action onPlayingFinished = null;
			onPlayingFinished = () =>
				{
					waitAction.Skip = true;
					sound.Player.PlayingFinished -= onPlayingFinished;
				};
			sound.Player.PlayingFinished += onPlayingFinished;
			list.Add(waitAction);

			var waitSound = engine.IconModel.GetIconSound(3);
			list.Add(ActionPlans.Sounds.PlayLooping(waitSound));
			list.Add(new WaitAction());
			list.Add(ActionPlans.Sounds.Stop(waitSound));
			return new SequenceAction(list);
		}

		/// <summary>
		/// Swaps the DrawOrder of the parents of the line renderer and the icon renderer, so
		/// calling it twice restores the order. It does nothing if either renderer is not a
		/// SceneObject.
		/// </summary>
		protected void SwapDrawOrder()
		{
			var lines = lineRenderer as Evtero.Scene.SceneObject;
			var icons = _animRenderer as Evtero.Scene.SceneObject;
			if (lines == null || icons == null){
				return;
			}
			
			int lasPosition = lines.SceneParent.DrawOrder;
			lines.SceneParent.DrawOrder = icons.SceneParent.DrawOrder;
			icons.SceneParent.DrawOrder = lasPosition;
		}

		/// <summary>
		/// Batch 0 gathers the shapes of win lines whose LineIndex is not 0, read from lineModel at
		/// LineIndex - 1. Each win line then adds its own batch, built by MakeExcludedLineDataItem
		/// with -1.
		/// </summary>
		public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
		{
			var data = new AnimationLinesData();

			var firstBatch = new AnimationLinesDataItem();
			foreach (var line in winLines.Where(line => line.LineIndex != 0))
			{
				firstBatch.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
			}
			data.Add(firstBatch);

			foreach (var line in winLines)
			{
				var batch = MakeExcludedLineDataItem(line, viewReels, -1);
				data.Add(batch);
			}

			return LineAnimation(lineRenderer, data, config.BlinkDuration, config.BlinkIterations, sounds, viewReels);
		}

		protected virtual AbstractIntervalAction AutoSpinLineAnimation(IReelsLinesObject renderer, AnimationLinesData animationData, float blinkDuration, int blinkIterations, IReelSoundModel sounds)
		{
			return FreeSpinLineAnimation(renderer, animationData, blinkDuration, blinkIterations, sounds);
		}

		/// <summary>
		/// With no wins it only waits NoWinDelay. Otherwise only batch 0 is built, and it is passed
		/// through the virtual AutoSpinLineAnimation.
		/// </summary>
		public override AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
		{
			if (winLines.Count == 0)
			{
				return ActionPlans.Delay(config.NoWinDelay);
			}
			var data = new AnimationLinesData();

			var firstBatch = new AnimationLinesDataItem();
			foreach (var line in winLines.Where(line => line.LineIndex != 0))
			{
				firstBatch.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
			}
			data.Add(firstBatch);

			return AutoSpinLineAnimation(lineRenderer, data, config.BlinkDuration, config.BlinkIterations, sounds);
		}

		/// <summary>
		/// Blinks batch 0's lines once and clears them, while the win sound is stopped and played
		/// again from the start. Returns an empty action when batch 0 has no lines.
		/// </summary>
		protected virtual AbstractIntervalAction FreeSpinLineAnimation(IReelsLinesObject renderer, AnimationLinesData animationData, float blinkDuration, int blinkIterations, IReelSoundModel sounds)
		{
			AbstractIntervalAction animateFrame = ActionPlansLine.Blink(lineRenderer, blinkDuration, blinkIterations);
			var drawFrame = new List<AbstractIntervalAction>();
			if (animationData[0].LinesBatch.Count > 0)
			{
				drawFrame.Add(ActionPlansLine.AddLinesToDraw(renderer, animationData[0].LinesBatch));
				drawFrame.Add(animateFrame);
				drawFrame.Add(ActionPlansLine.ClearLines(renderer));
			}
			if (drawFrame.Count > 0)
			{
				return new ParallelAction
				       	{
				       		new SequenceAction(drawFrame),
				       		new SequenceAction(ActionPlans.Sounds.Stop(sounds.GetWinSound()), ActionPlans.Sounds.Play(sounds.GetWinSound()))
				       	};
			}
			return new EmptyAction();
		}

		/// <summary>
		/// Same path as auto spins, but it calls FreeSpinLineAnimation directly, so overriding
		/// AutoSpinLineAnimation does not affect free spins.
		/// </summary>
		public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
		{
			if (winLines.Count == 0)
			{
				return ActionPlans.Delay(config.NoWinDelay);
			}
			var data = new AnimationLinesData();

			var firstBatch = new AnimationLinesDataItem();
			foreach (var line in winLines.Where(line => line.LineIndex != 0))
			{
				firstBatch.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
			}
			data.Add(firstBatch);

			return FreeSpinLineAnimation(lineRenderer, data, config.BlinkDuration, config.BlinkIterations, sounds);
		}
	}
}
