/*
 * Builds the animation actions for the repeat-win indicator from the current RepeatWinModelDto.
 * Three named sets map to builder functions: one resets the indicator state, one plays a win sound
 * when the repeat win itself fired, and one updates the indicator state and the per-slot amount
 * texts. OnInitialize must run before any set is built, because it caches the root scene and
 * indicator node that the actions read. The visible-indicator cap is a static field, so every
 * instance shares the value passed to the most recently constructed one.
 */
using System;
using System.Collections.Generic;

using Evtero.Actions.Interval;
using Evtero.Scene.V3;

using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using SM.TextValueFormatter.Implementation.Container;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.RepeatWin
{
	internal class RepeatWinActionSource : FeatureActionSourceBase
	{
		private static int maxVisibleIndicators;

		private readonly string _winSoundName;

		private readonly string _featureAssetName;
		private readonly string _indicatorStateNamePattern;
		private readonly string _winAmountNamePattern;

		private readonly DefaultRangeFormatContainer _textFormatter;

		private ControlNode _repeatWinIndication;
		private ContainerNode _rootScene;

		internal RepeatWinActionSource(string featureAssetName, string indicatorStateNamePattern, string winAmountNamePattern, int maxRepeatWinVisibleIndicators, string winSoundName)
		{
			_featureAssetName = featureAssetName;
			_indicatorStateNamePattern = indicatorStateNamePattern;
			_winAmountNamePattern = winAmountNamePattern;
			maxVisibleIndicators = maxRepeatWinVisibleIndicators;
			_winSoundName = winSoundName;
			_textFormatter = new DefaultRangeFormatContainer();
		}

		protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
		{
			return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
			       {
				       { "Anim Set", AnimSetFunc },
				       { "Reset Set", AnimResetFunc },
				       { "Update Set", AnimUpdateFunc }
			       };
		}

		protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
		{
			_rootScene = featureInitializeContext.RootScene;
			// Does a breadth-first search of the root scene for the node named by the feature
			// asset name. The reset and update actions reach its StateMachine lazily through
			// lambdas, so this must be set before those actions run.
			_repeatWinIndication = _rootScene.BfSearch<ControlNode>(_featureAssetName);
		}

		/// <summary>
		/// Clamps the repeat-win count to the visible cap. With a cap of 3, counts 0 to 3 map to
		/// themselves and 5 maps to 3. The result is both the state number and how many amount
		/// texts get filled.
		/// </summary>
		private static int GetRepeatWinsIndicatorState(int repeatWinsCount)
		{
			if (repeatWinsCount <= maxVisibleIndicators)
			{
				return repeatWinsCount;
			}

			return maxVisibleIndicators;
		}

		private AbstractIntervalAction AnimResetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
		{
			// Resets by formatting 0 into the state pattern, so a pattern "Indicator{0}" selects
			// "Indicator0" whatever the model holds.
			return new ChangeStateAction(string.Format(_indicatorStateNamePattern, 0), () => _repeatWinIndication.StateMachine);
		}

		private AbstractIntervalAction AnimSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
		{
			IActionBuilder setActionBuilder = ParallelActionBuilder.CreateActionBuilder();
			// The sound is added only when the response triggered the repeat win itself; otherwise
			// the builder is built with no actions added.
			if (((RepeatWinModelDto) featureBuilderViewInfo.CurrentFeatureViewDto).IsWinRepeatWin)
			{
				// The sound node is looked up again on every call rather than cached at
				// initialization.
				ControlNode wildBellSound = _rootScene.BfSearch<ControlNode>(_winSoundName);
				setActionBuilder.Add(new PlaySoundViaStatesAction("play", "default", () => wildBellSound, false, true, "0"));
			}

			return setActionBuilder.Build();
		}

		private AbstractIntervalAction AnimUpdateFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
		{
			IActionBuilder setActionBuilder = ParallelActionBuilder.CreateActionBuilder();

			var currentFeatureDto = ((RepeatWinModelDto) featureBuilderViewInfo.CurrentFeatureViewDto);
			// With RepeatWins [500, 120, 80, 40] and a cap of 3, state 3 is chosen and only the
			// first three amounts get texts; the fourth is not shown.
			int stateWinAmountIndicator = GetRepeatWinsIndicatorState(currentFeatureDto.RepeatWins.Count);
			var stateNameWinAmountIndicator = string.Format(_indicatorStateNamePattern, stateWinAmountIndicator);
			setActionBuilder.Add(new ChangeStateAction(stateNameWinAmountIndicator, () => _repeatWinIndication.StateMachine));

			for (int i = 0; i < stateWinAmountIndicator; i++)
			{
				// Amount text nodes are numbered from 0 by the name pattern, so the scene needs
				// one node per index below the cap.
				AbstractNode repeatWinAmountText = _rootScene.BfSearch<AbstractNode>(string.Format(_winAmountNamePattern, i));
				// The text is formatted now, at build time. The lambda returns the node found in
				// this iteration, because the variable is declared inside the loop.
				setActionBuilder.Add(new ChangeTextAction(_textFormatter.Format(currentFeatureDto.RepeatWins[i]), () => repeatWinAmountText));
			}

			return setActionBuilder.Build();
		}

	}
}
