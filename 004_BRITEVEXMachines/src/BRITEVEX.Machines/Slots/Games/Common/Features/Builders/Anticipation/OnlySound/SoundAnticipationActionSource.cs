/*
 * Builds per-reel sound actions that play when a reel stops during anticipation. At initialization
 * it looks up one sound node per reel of the first game field. It then registers one factory under
 * a key for each game field and reel. When a factory runs, it reads the current
 * SoundAnticipationModelDto and picks a sound from the running scatter count on that reel. The
 * count selects the sound index, so more scatters give a later sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Anticipation.OnlySound;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.Anticipation.OnlySound
{
	internal class SoundAnticipationActionSource : FeatureActionSourceBase
	{
		private readonly List<GameFieldGeometryModel> _gameFieldsGeometryList;
		private readonly SoundPlayerNode[] _sounds;

		public SoundAnticipationActionSource(List<GameFieldGeometryModel> gameFieldsGeometryList)
		{
			_gameFieldsGeometryList = gameFieldsGeometryList;
			// The array is sized from the first game field's reel count, so an empty geometry list
			// makes First throw here.
			_sounds = new SoundPlayerNode[_gameFieldsGeometryList.First().ReelsAmount];
		}

		protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
		{
			var soundScene = featureInitializeContext.SoundScene;

			for (var i = 0; i < _gameFieldsGeometryList.First().ReelsAmount; i++)
			{
				var name = $"anticipation_sound_1_{i}";
				// Nodes are named by reel index, for example anticipation_sound_1_0 for reel 0.
				// First throws if a found node holds no SoundPlayerNode.
				var soundNode = soundScene.BfSearch(name);

				_sounds[i] = soundNode.FindByType<SoundPlayerNode>().First();
			}
		}

		protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
		{
			return InternalFillAnimationSets();
		}

		#region Sound Anticipation

		private Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> InternalFillAnimationSets()
		{
			var animationSets = new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>();

			for (int gameFieldIndex = 0; gameFieldIndex < _gameFieldsGeometryList.Count; gameFieldIndex++)
			{
				// The loop variables are copied so that each lambda keeps its own field and reel
				// rather than the final loop values.
				var gameFieldIndexCopy = gameFieldIndex;
				for (int reelIndex = 0; reelIndex < _gameFieldsGeometryList[gameFieldIndex].ReelsAmount; reelIndex++)
				{
					var reelIndexCopy = reelIndex;

					// Keys follow "Anticipation Stop Sound Set Id {field} {reel}", for example
					// "... Id 0 2" for reel 2 of field 0, which is the format the component
					// requests.
					animationSets.Add(
						$"Anticipation Stop Sound Set Id {gameFieldIndexCopy} {reelIndexCopy}", 
						(info, context) => ScatterStopSoundPatternFunc(info, context, gameFieldIndexCopy, reelIndexCopy));
				}
			}


			return animationSets;
		}

		private AbstractIntervalAction ScatterStopSoundPatternFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContex,
			int gameFieldIndex, int reelIndex)
		{
			var modelDto = (SoundAnticipationModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;

			// Returns a zero-length action when there is no data, when the matching event's
			// stop-reel sound is -1, or when no scatter has landed up to this reel. First throws
			// if no event matches the field and reel.
			if (modelDto == null 
			    || modelDto.RegularModelDto.AnticipationEvents.First(e => e.GameFieldIndex == gameFieldIndex && e.ReelIndex == reelIndex).States[reelIndex].SoundStopReel == -1
			    || modelDto.ScatterNumbers[reelIndex] == 0)
			{
				return new EmptyIntervalAction(0);
			}

			// The cumulative count picks the sound: a count of 3 on this reel plays _sounds[2].
			// The delegate defers the lookup until the action asks for the sound.
			return new PlaySoundOnceAction(() => _sounds[modelDto.ScatterNumbers[reelIndex] - 1], true, true);
		}

		#endregion
	}
}
