/*
 * Builds the win-line animation plans for this game and weaves in a "super stack" presentation
 * when `_stackDetector` finds one in the spin response. Each Build override reads the stack from
 * `_makeRequest.CurrentResponse` at build time. An invalid stack falls back to the base plan,
 * except for regular lines, where the helpers turn each super stack step into an `EmptyAction` so
 * the plan keeps its shape. The start, delay and stop helpers derive the same
 * `ReelActivatorParameters` from the stack and drive `_bigVideoActivator`, whose
 * `AnimationDuration` sets their waits. Each start of the icon sound and the "repeated" icon
 * animation has a matching stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Info;
using SlotParams = BRITEVEX.Machines.Slots.Info.SlotParams;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;
using LineAnimations = ReelsEngine.BaseGame.ActionPlans.Line;

namespace BRITEVEX.Machines.Slots.Games.Game329
{
	internal class SilverLionActionPlanBuilder : RegularWildActionPlanBuilder
	{
		private readonly IReelAnimationActivator _bigVideoActivator;
		/// <summary>
		/// Built in the constructor from the slot grid size and the wild icon list; every Build
		/// override queries it with the current response.
		/// </summary>
		private readonly ResponseSuperStackDetector _stackDetector;
		private readonly IIconModel _iconModel;
		private readonly MakeRequest<SpinResponseEx> _makeRequest;

		public SilverLionActionPlanBuilder (ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer,
		                                        FastString animationName, IReelAnimationActivator anticipatorActivator,
		                                        IReelAnimationActivator wildActivator,
		                                        IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons,
		                                        IWildEnumerator wildEnumerator, IReelAnimationActivator bigVideoActivator,
		                                        SlotParams slotParams, IIconModel iconModel,
		                                        MakeRequest<SpinResponseEx> makeRequest) 
			: base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator,
                   wildIcons, scatterIcons, wildEnumerator)
		{
			_bigVideoActivator = bigVideoActivator;
			_iconModel = iconModel;
			_makeRequest = makeRequest;

		    // Columns become the width and rows the height of the grid that the detector works on.
		    _stackDetector = new ResponseSuperStackDetector (
				                     new Size (slotParams.SlotColumns, slotParams.SlotRows),
				                     wildIcons);
		}

	    public override AbstractIntervalAction BuildScatterLineAnimation (List<Line> winLines,
		                                                              List<List<int>> viewReels,
		                                                              ISpinConfig config,
		                                                              IAnticipationConfig anticipatorConfig,
		                                                              IReelSoundModel sounds)
	    {
		    // The stack comes from the response that is current when the plan is built, not when
		    // it plays.
		    SuperStackDescription stack = _stackDetector.GetSuperStack (_makeRequest.CurrentResponse);
		    if (!stack.IsValid)
		        return base.BuildScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds);

		    // The spin start sound is stopped first, then the super stack start plays, then the
		    // normal scatter animation; no stop action is added on this path.
		    return new SequenceAction (
				    Sounds.Stop (sounds.GetStartSpinSound()),
				    GetSuperStackStartAction (stack),
				    base.BuildScatterLineAnimation (winLines, viewReels, config, anticipatorConfig, sounds));
	    }

	    public override AbstractIntervalAction BuildRegularLineAnimation (List<Line> winLines, List<List<int>> viewReels,
		                                                              ISpinConfig config, IReelSoundModel sounds)
		{
		    // The stack is not checked here: the helpers below return `EmptyAction` for an invalid
		    // stack, so the same plan structure serves both cases.
		    SuperStackDescription stack = _stackDetector.GetSuperStack (_makeRequest.CurrentResponse);
		    var lineAnimationData = new AnimationLinesData();
			var lineAnimationDataItem = new AnimationLinesDataItem();

		    // The first data item batches all win lines so they show together; line index 0 is
		    // skipped and the rest shift down by one to index `lineModel`, so LineIndex 3 reads
		    // GetLine(2).
		    foreach (Line line in winLines.Where (line => line.LineIndex != 0))
			    lineAnimationDataItem.LinesBatch.Add (lineModel.GetLine (line.LineIndex - 1));

		    lineAnimationData.Add (lineAnimationDataItem);

			// After the combined batch, each win line (again skipping index 0) gets its own item
			// from `MakeExcludedLineDataItem` with -1.
			foreach (Line line in winLines.Where (p => p.LineIndex != 0))
			{
				lineAnimationDataItem = MakeExcludedLineDataItem (line, viewReels, -1);
				lineAnimationData.Add (lineAnimationDataItem);
			}

			// Inside the repeat, each cycle plays the super stack start, then a stop with the
			// multiplier kept, then the line animations. In parallel, the line sound waits for
			// `GetSuperStackDelay` so it follows the big video. A final stop without the
			// multiplier runs after the parallel part.
			AbstractIntervalAction[] actions =
			{
				new ParallelAction(
				new RepeatAction (
                        new SeriesAction (
                            GetSuperStackAction(
                                new SequenceAction(
                                    Sounds.Stop(sounds.GetStartSpinSound()),
                                    GetSuperStackStartAction(stack)),
                                stack),
                            GetSuperStackAction(
                                GetSuperStackStopAction(stack, true),
                                stack),
                            LineAnimations.StartLineAnimations(engine, lineRenderer, lineAnimationData,
                                                     animationName,
                                                     config.BlinkDuration,
                                                     config.BlinkIterations,
                                                     WildIcons, WildEnumerator, viewReels, wildActivator))),
						new SeriesAction(
                            GetSuperStackDelay(stack),
                            GetStartLineSoundAction(lineAnimationData, config, sounds))),
				GetSuperStackAction(
                        GetSuperStackStopAction(stack, false),
                        stack)
			};

			return new SequenceAction (actions);
		}

	    /// <summary>
	    /// `baseAction` is already built by the caller; it is discarded in favour of an
	    /// `EmptyAction` when the stack is invalid.
	    /// </summary>
	    private static AbstractIntervalAction GetSuperStackAction (AbstractIntervalAction baseAction,
	                                                               SuperStackDescription stack)
	    {
		    if (!stack.IsValid)
		        return new EmptyAction();

            return baseAction;
	    }

	    public override AbstractIntervalAction BuildFreeSpinsLineAnimation (List<Line> winLines,
		                                                                List<List<int>> viewReels,
		                                                                ISpinConfig config, IReelSoundModel sounds)
	    {
		    // Free spins and auto spins run the super stack start and then stop it with multiplier
		    // -1 before the base animation, with no repeat loop.
		    SuperStackDescription stack = _stackDetector.GetSuperStack (_makeRequest.CurrentResponse);
		    if (!stack.IsValid)
		        return base.BuildFreeSpinsLineAnimation (winLines, viewReels, config, sounds);

		    return new SequenceAction(
				    GetSuperStackStartAction(stack),
				    GetSuperStackStopAction(stack, false),
				    base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds));
	    }

	    public override AbstractIntervalAction BuildAutoSpinsLineAnimation (List<Line> winLines,
		                                                                List<List<int>> viewReels,
		                                                                ISpinConfig config, IReelSoundModel sounds)
	    {
		    SuperStackDescription stack = _stackDetector.GetSuperStack (_makeRequest.CurrentResponse);
		    if (!stack.IsValid)
		        return base.BuildAutoSpinsLineAnimation (winLines, viewReels, config, sounds);

		    return new SequenceAction(
				    GetSuperStackStartAction(stack),
				    GetSuperStackStopAction(stack, false),
				    base.BuildAutoSpinsLineAnimation(winLines, viewReels, config, sounds));
	    }

	    /// <summary>
	    /// The parallel start lasts at least the big video duration because of the timed
	    /// `EmptyAction`, alongside the "repeated" animation on each additional icon and the icon
	    /// sound.
	    /// </summary>
	    private AbstractIntervalAction GetSuperStackStartAction (SuperStackDescription superStack)
	    {
		    if (!superStack.IsValid)
		        return new EmptyAction();

		    var startAnimationActions = new List<AbstractIntervalAction>();
		    // `isHighIcon` is true when `IconId` is absent from `SilverLionUtils.HighIcons`.
		    bool isHighIcon = !SilverLionUtils.HighIcons.Contains(superStack.IconId);

		    var parameters = new ReelActivatorParameters(
                    superStack.Position.X,
                    superStack.Size.Width,
                    superStack.IconId,
                    superStack.Multiplier);

		    float delay = _bigVideoActivator.AnimationDuration(parameters);

		    startAnimationActions.Add(new EmptyAction().WithDuration(delay));

		    startAnimationActions.AddRange(
					    superStack.AdditionalIcons.Select(icon =>
					        LineAnimations.StartAnimationOnIcon(
					        engine, icon.ReelId, icon.RowId, new FastString("repeated"))));

		    startAnimationActions.Add(Sounds.Play(_iconModel.GetIconSound(superStack.IconId)));


		    var startAction = new ParallelAction(startAnimationActions);

		    // The activator starts when the action begins. When `isHighIcon` is true it starts
		    // again on `Done`, which is why `GetSuperStackDelay` and `GetSuperStackStopAction`
		    // wait an extra duration in that case.
		    startAction.Beginning += () => _bigVideoActivator.Start(parameters);
		    if (isHighIcon)
		        startAction.Done += () => _bigVideoActivator.Start(parameters);

		    return startAction;
	    }

	    /// <summary>
	    /// Gives the time the start action's video takes: with a duration of 2.5, the wait is 5
	    /// when `isHighIcon` is true (two `Start` runs) and 2.5 otherwise.
	    /// </summary>
	    private AbstractIntervalAction GetSuperStackDelay (SuperStackDescription superStack)
	    {
		    if (!superStack.IsValid)
		        return new EmptyAction();

		    bool isHighIcon = !SilverLionUtils.HighIcons.Contains(superStack.IconId);

		    var parameters = new ReelActivatorParameters(
                    superStack.Position.X,
                    superStack.Size.Width,
                    superStack.IconId,
                    superStack.Multiplier);

		    float delay = _bigVideoActivator.AnimationDuration(parameters);

		    return new EmptyAction().WithDuration(delay * (isHighIcon ? 2 : 1));
	    }

	    /// <summary>
	    /// `reInit` true keeps the stack multiplier in the parameters; false passes -1 instead.
	    /// </summary>
	    private AbstractIntervalAction GetSuperStackStopAction (SuperStackDescription superStack, bool reInit)
	    {
		    if (!superStack.IsValid)
		        return new EmptyAction();

		    bool isHighIcon = !SilverLionUtils.HighIcons.Contains (superStack.IconId);

		    var parameters =
			    new ReelActivatorParameters (
					    superStack.Position.X,
					    superStack.Size.Width,
					    superStack.IconId,
					    reInit ? superStack.Multiplier : -1);

		    float delay =
			    _bigVideoActivator.AnimationDuration (
							    parameters);

		    // The activator is stopped inside a `FuncAction`, so `Stop` runs when this action
		    // plays, not when the plan is built.
		    var stopAnimationActions = new List<AbstractIntervalAction>
		    {
			    new FuncAction (
					    () =>
					    {
						    _bigVideoActivator.Stop (parameters);
					    },
					    true)
		    };

		    stopAnimationActions.AddRange (
				    superStack.AdditionalIcons.Select (
						    icon =>
						    LineAnimations.StopAnimationOnIcon (
								    engine, icon.ReelId, icon.RowId, new FastString("repeated"))));

			stopAnimationActions.Add (Sounds.Stop (_iconModel.GetIconSound (superStack.IconId)));

	        // The stop waits one video duration only when `isHighIcon` is true, covering the
	        // second `Start` from `Done`; otherwise it stops at once.
	        return new SeriesAction(
					    new EmptyAction().WithDuration(isHighIcon ? delay : 0),
					    new ParallelAction(stopAnimationActions));
	    }
}
}
