/*
 * Builds the free-spins competition model from a server response, with one status per configured
 * game field. Each status holds the field's points, one step per matching icon, old and new prize
 * pools, and a multiplier read from feature states. A field is active when it is chosen for the
 * current free-spin mode, or when any chosen field holds the top progress. This leadership test
 * runs twice: on the states before this response's deltas for the model-level flag, and on the
 * current states for each field. The same dto serves as both the model and the view dto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Associators;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Reel;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Model.Interface;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Utils;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FsCompetition
{
    public class FsCompetitionDataBuilder : FeatureDataBuilderBase
    {
        private readonly int[] _freeSpinsGameFieldIds;
        /// <summary>
        /// Free-spin mode ids that switch on alternate mode; null means alternate mode never
        /// applies.
        /// </summary>
        private readonly int[] _alternateModeFsModeIds;
        private readonly FsCompetitionModeIdConverter _converter;

        public FsCompetitionDataBuilder(int[] freeSpinsGameFieldIds, int[] alternateModeFsModeIds = null)
        {
            _freeSpinsGameFieldIds = freeSpinsGameFieldIds;
            _alternateModeFsModeIds = alternateModeFsModeIds;
            _converter = new FsCompetitionModeIdConverter();
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            var isAlternateMode = IsAlternateMode(featureContext.CurrentResponse.FreeSpinModeId);
            var chosenGameFields = _converter.ConvertFreeSpinModeIdToGameFields(featureContext.CurrentResponse.FreeSpinModeId, _alternateModeFsModeIds);

            // Uses the previous states, each being state minus delta; for example, states 4 and 7
            // with deltas 1 and 2 give previous states 3 and 5 and a max of 5.
            var maxPoints = GetMaxPoints(featureContext.CurrentResponse.Progressive, _freeSpinsGameFieldIds, true);
            // The zero check keeps a round with no progress anywhere from counting as a win just
            // because the chosen fields tie with everyone at zero.
            var hasFsCompetitionWinThisProgress = maxPoints != 0 && HasAnyChosenThisProgress(featureContext.CurrentResponse.Progressive, chosenGameFields, maxPoints, true);

            var gameFieldsStatuses = GetGameFieldsStatuses(featureContext, chosenGameFields);
            var wasLast = featureContext.CurrentResponse.Spin.WasFreeSpinsLastRound;

            return new FsCompetitionDto(gameFieldsStatuses, hasFsCompetitionWinThisProgress, wasLast, isAlternateMode);
        }

        private bool IsAlternateMode(int currentResponseFreeSpinModeId)
        {
            var isAlternateMode = false;
            if (_alternateModeFsModeIds != null)
            {
                isAlternateMode = _alternateModeFsModeIds.Contains(currentResponseFreeSpinModeId);
            }

            return isAlternateMode;
        }

        protected List<FsCompetitionGameFieldStatus> GetGameFieldsStatuses(IResponseFeatureContext featureContext, List<int> chosenGameFields)
        {
            var gameFieldsStatus = new List<FsCompetitionGameFieldStatus>();

           
            var maxPoints = GetMaxPoints(featureContext.CurrentResponse.Progressive, _freeSpinsGameFieldIds, false);
            var hasFsCompetitionWinThisProgress = maxPoints != 0 && HasAnyChosenThisProgress(featureContext.CurrentResponse.Progressive, chosenGameFields, maxPoints, false);
            
            
            foreach (var gameFieldId in _freeSpinsGameFieldIds)
            {
                // Icons with id 17 on this field are paired one-to-one with its progress
                // increments; if their count differs from the delta, the build throws.
                var gameFieldIcons = featureContext.CurrentResponse.Icons
                    .Where(i => i.IconId == 17 && i.GameFieldIndex == gameFieldId).ToArray();

                var gameFieldIconsAmount = gameFieldIcons.Length;

                var progressDelta = featureContext.CurrentResponse.Progressive.GetProgressDelta(gameFieldId);
                var newProgressState = featureContext.CurrentResponse.Progressive.GetProgressState(gameFieldId);
                var oldProgressState = newProgressState - progressDelta;

                var gameFiledStatus = new FsCompetitionGameFieldStatus();
                
                gameFiledStatus.Steps = new List<CompetitionStep>();
                gameFiledStatus.Chosen = chosenGameFields.IndexOf(gameFieldId) != -1;
                // Once any chosen field leads, every field becomes active; otherwise only the
                // chosen fields are. With states 4, 7, 7 for fields 1 to 3 and field 2 chosen, the
                // max is 7 and field 2 matches, so all three are active; with field 1 chosen
                // instead, only field 1 is.
                gameFiledStatus.Active = hasFsCompetitionWinThisProgress || gameFiledStatus.Chosen;

                if (gameFieldIconsAmount != progressDelta)
                {
                    throw new Exception();
                }

                // Each icon adds one point: with old state 3 and delta 2, the steps run from 3 to
                // 4 and from 4 to 5, and Points ends at 5.
                for (int i = 0; i < gameFieldIcons.Length; i++)
                {
                    var step = new CompetitionStep
                    {
                        OldPoints = oldProgressState + i,
                        Points = oldProgressState + i + 1,
                        IconLocation = gameFieldIcons[i],
                    };

                    gameFiledStatus.Steps.Add(step);
                }
                gameFiledStatus.Points = newProgressState;
                // Without a previous response the old prize falls back to the current pool, so
                // OldPrize equals Prize and there is nothing to count.
                gameFiledStatus.OldPrize = featureContext.PreviousResponse?.Progressive.GetProgressAccumulatedPrizePool(gameFieldId) ?? featureContext.CurrentResponse.Progressive.GetProgressAccumulatedPrizePool(gameFieldId);
                gameFiledStatus.Prize = featureContext.CurrentResponse.Progressive.GetProgressAccumulatedPrizePool(gameFieldId);
                gameFiledStatus.GameFieldId = gameFieldId;
                gameFiledStatus.Multiplier = GetGameFieldMultiplier(featureContext.CurrentResponse.FeatureStates, gameFieldId);
                gameFieldsStatus.Add(gameFiledStatus);
            }

            return gameFieldsStatus;
        }

        private int GetGameFieldMultiplier(BRITEVEX.GameNRE.Model.NreFeatureState[] currentResponseFeatureStates, int gameFieldId)
        {
            var collectionFeature = NreFeatureStatesExtensions.ByFeature(currentResponseFeatureStates, "COLLECTION_FEATURE", 0);

            // The collection's related states are looked up by field id minus one, so field 1
            // reads feature id 0.
            var intGameFieldId = gameFieldId - 1;
            return ModelExtensions.GetFeatureStateValue(currentResponseFeatureStates
                    .GetFeatureStatesByRelated(collectionFeature)
                    .ByFeatureId(intGameFieldId)
                    .FirstOrDefault(),
                "MULTIPLIER", Convert.ToInt32);
        }

        /// <summary>
        /// The model dto already is the view dto, so it is cast and returned unchanged.
        /// </summary>
        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            return (FsCompetitionDto)featureModelDto;
        }

        /// <summary>
        /// Starts from zero, so the result is never negative and is 0 for an empty id list.
        /// </summary>
        private int GetMaxPoints(IProgressiveModel progressive, int[] progressIds, bool isPreviousProgress = false)
        {
            var maxPoints = 0;

            foreach (var progressId in progressIds)
            {
                var progressState = isPreviousProgress 
                    ? GetPreviousProgressState(progressive, progressId) 
                    : progressive.GetProgressState(progressId);

                if (progressState > maxPoints)
                {
                    maxPoints = progressState;
                }
            }

            return maxPoints;
        }

        /// <summary>
        /// Returns true as soon as any listed field equals the max, so ties count; an empty list
        /// gives false.
        /// </summary>
        private bool HasAnyChosenThisProgress(IProgressiveModel progressive, List<int> progressIds, int maxPoints, bool isPreviousProgress = false)
        {
            foreach (var progressId in progressIds)
            {
                var progressState = isPreviousProgress
                    ? GetPreviousProgressState(progressive, progressId)
                    : progressive.GetProgressState(progressId);

                if (progressState == maxPoints)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the state before this response by subtracting the delta; for example, state 7 with
        /// delta 2 gives 5.
        /// </summary>
        private int GetPreviousProgressState(IProgressiveModel progressive, int progressId)
        {
            var newProgressState = progressive.GetProgressState(progressId);
            var progressDelta = progressive.GetProgressDelta(progressId);

            var oldProgressState = newProgressState - progressDelta;

            return oldProgressState;
        }
    }
}
