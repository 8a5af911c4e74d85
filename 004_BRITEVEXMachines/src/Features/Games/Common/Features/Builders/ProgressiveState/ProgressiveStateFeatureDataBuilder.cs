/*
 * Builds a model DTO listing the progressive states that changed in the current response, plus
 * flags telling whether free spins began and whether the spin counts as a recovery. Only active
 * states count. When the previous response has states, a state is kept only if the same id existed
 * there and its currentProgress differs. When nothing qualifies, the builder returns null rather
 * than an empty DTO.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ProgressiveState;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ProgressiveState {
    public class ProgressiveStateFeatureDataBuilder : FeatureDataBuilderBase {
        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext) {
            return CustomCalculateModelDtoCore(featureContext);
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto) {
            // Cast, not copy; a null model DTO passes through as null.
            return (ProgressiveStatesFeatureModelDto) featureModelDto;
        }

        protected virtual IFeatureModelDto CustomCalculateModelDtoCore(IResponseFeatureContext featureContext) {
            List<ProgressiveStateFeatureInfo> progressiveStateFeatureInfos = new List<ProgressiveStateFeatureInfo>();
            // A null response or a null ProgressiveStates array leaves the list empty, which makes
            // the result null.
            if (featureContext.CurrentResponse != null && featureContext.CurrentResponse.ProgressiveStates != null) {
                for (int i = 0; i < featureContext.CurrentResponse.ProgressiveStates.Length; i++) {
                    NreProgressiveState currentProgressiveState = featureContext.CurrentResponse.ProgressiveStates[i];
                    if (currentProgressiveState.isActive) {
                        // Without previous states every active state is reported with a null
                        // previous state, which covers a response with nothing to compare against.
                        if (featureContext.PreviousResponse != null && featureContext.PreviousResponse.ProgressiveStates != null) {
                            // Matching is by id, so a changed array order still pairs states
                            // correctly; a state new in this response has no match and is skipped.
                            NreProgressiveState previousProgressiveState = Array.Find(featureContext.PreviousResponse.ProgressiveStates, p => p.id == currentProgressiveState.id);
                            if (previousProgressiveState != null) {
                                if (currentProgressiveState.currentProgress != previousProgressiveState.currentProgress) {
                                    progressiveStateFeatureInfos.Add(CreateProgressiveStateFeatureInfo(currentProgressiveState, previousProgressiveState, featureContext));
                                }
                            }
                        } else {
                            progressiveStateFeatureInfos.Add(CreateProgressiveStateFeatureInfo(currentProgressiveState, null, featureContext));
                        }
                    }
                }
            }
            return CreateProgressiveStatesFeatureDto(progressiveStateFeatureInfos, featureContext);
        }

        protected virtual ProgressiveStatesFeatureModelDto CreateProgressiveStatesFeatureDto(List<ProgressiveStateFeatureInfo> progressiveStateFeatureInfos, IResponseFeatureContext featureContext) {
            ProgressiveStatesFeatureModelDto progressiveStatesFeatureModelDto = null;
            // Both flags are computed even when the list is empty and no DTO is created.
            bool detectBegin = DetectBegin(featureContext);
            bool detectRecovery = DetectRecovery(featureContext);
            if (progressiveStateFeatureInfos.Count > 0) {
                progressiveStatesFeatureModelDto = new ProgressiveStatesFeatureModelDto(progressiveStateFeatureInfos, detectBegin, detectRecovery);
            }
            return progressiveStatesFeatureModelDto;
        }

        /// <summary>
        /// Overridable hook; the previous state is null when it comes from the branch without
        /// previous states.
        /// </summary>
        protected virtual ProgressiveStateFeatureInfo CreateProgressiveStateFeatureInfo(NreProgressiveState currentNreProgressiveState, NreProgressiveState previousNreProgressiveState, IResponseFeatureContext featureContext) {
            return new ProgressiveStateFeatureInfo(currentNreProgressiveState, previousNreProgressiveState);
        }

        protected bool DetectBegin(IResponseFeatureContext featureContext) {
            return featureContext.CurrentResponse.FreeSpins.IsBegin;
        }

        /// <summary>
        /// No previous response counts as recovery. Otherwise it is recovery only when the previous
        /// response had no free spins and was not a begin, while the current one has free spins and
        /// is not a begin. Example: previous Count 0 and current Count 5 with IsBegin false give
        /// true; current IsBegin true gives false.
        /// </summary>
        protected virtual bool DetectRecovery(IResponseFeatureContext featureContext) {
            if (featureContext.PreviousResponse == null) {
                return true;
            }
            bool fsFinished = featureContext.PreviousResponse.FreeSpins.Count == 0 && !featureContext.PreviousResponse.FreeSpins.IsBegin;
            bool freeSpinsExists = featureContext.CurrentResponse.FreeSpins.Count > 0 && !featureContext.CurrentResponse.FreeSpins.IsBegin;
            return fsFinished && freeSpinsExists;
        }
    }
}
