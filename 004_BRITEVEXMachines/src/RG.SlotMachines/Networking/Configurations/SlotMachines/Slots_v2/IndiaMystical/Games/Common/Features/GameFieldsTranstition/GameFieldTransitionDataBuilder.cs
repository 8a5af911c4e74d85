/*
 * Builds the game-field DTO for each spin from a progressive's state. A mapping from progress
 * thresholds to game fields is read from the config triggers, in the constructor when a start-game
 * response is given and again in OnInitialize; it must exist before the first spin. When the next
 * spin is free, the fields belong to the highest threshold not above the progress state. Otherwise
 * the configured regular-spin reels are used.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.GameFieldsTranstition
{
	public class GameFieldTransitionDataBuilder : FeatureDataBuilderBase
	{
		public GameFieldTransitionDataBuilder(GameFieldTransitionInitialConfig initialConfig, StartGameResponseEx response = null)
		{
			this._initialConfig = initialConfig;
			if (response != null)
			{
				this._fieldsMapping = GameFieldTransitionUtils.GetGameFieldsMapping(response.ConfigTriggers, this._initialConfig.GameFieldsProgressiveId, this._initialConfig.InitialFreeSpinReels);
			}
		}

		protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
		{
			base.OnInitialize(featureInitializeContext);
			this._fieldsMapping = GameFieldTransitionUtils.GetGameFieldsMapping(featureInitializeContext.StartGameConfig.ConfigTriggers, this._initialConfig.GameFieldsProgressiveId, this._initialConfig.InitialFreeSpinReels);
		}

		public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
		{
			SpinResponseEx currentResponse = featureContext.CurrentResponse;
			bool progressFinished = currentResponse.Progressive.IsProgressiveJustFinished(this._initialConfig.GameFieldsProgressiveId);
			int[] gameFields = new int[0];
			if (currentResponse.Spin.NextSpinWillBeFreeSpin)
			{
				int progressState = currentResponse.Progressive.GetProgressState(this._initialConfig.GameFieldsProgressiveId);
				int[] thresholds = new int[this._fieldsMapping.Keys.Count];
				this._fieldsMapping.Keys.CopyTo(thresholds, 0);
				Array.Sort<int>(thresholds);
				// Thresholds are sorted ascending, so the last match wins: thresholds 0, 5 and 10
				// with progress 7 pick the fields of 5. With no match, the result stays an empty
				// array.
				for (int i = 0; i < thresholds.Length; i++)
				{
					if (thresholds[i] <= progressState)
					{
						gameFields = this._fieldsMapping[thresholds[i]].to;
					}
				}
			}
			else
			{
				gameFields = this._initialConfig.RegularSpinReels;
			}
			return new GameFieldTransitionDto(progressFinished, gameFields);
		}

		public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
		{
			// The DTO implements both interfaces, so the model is returned as the view.
			return (GameFieldTransitionDto)featureModelDto;
		}

		private readonly GameFieldTransitionInitialConfig _initialConfig;

		private SortedDictionary<int, BRITEVEX.GameNRE.Model.NreGameFields> _fieldsMapping;
	}
}
