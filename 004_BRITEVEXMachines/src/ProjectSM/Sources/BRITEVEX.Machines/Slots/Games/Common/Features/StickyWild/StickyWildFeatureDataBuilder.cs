/*
 * Derives sticky wild positions and their states from the previous and current spin responses.
 * Each response's RestoredIconsIndexes count only when the response is non-null, has that array
 * and has RespinCount above zero. Each linear index is converted to a reel and line using the
 * current response's ViewReels count. Each position is then tagged TurnOn (newly added), Sticky
 * (also present in the previous response) or TurnOff (the current response has none, so the
 * previous positions are reported as leaving). CustomCalculateViewDto returns the same object,
 * because the DTO implements both interfaces.
 */
using System;
using System.Linq;
using Core.Utils;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.StickyIcon;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.StickyIcon;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.StickyWild
{
    internal class StickyWildFeatureDataBuilder : FeatureDataBuilderBase
    {
        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            // Both counts fall to 0 when the response is null, lacks RestoredIconsIndexes, or has
            // RespinCount of 0.
            var prevRestoredIconsCount = GetRestoredIconsCount(featureContext.PreviousResponse);
            var currRestoredIconsCount = GetRestoredIconsCount(featureContext.CurrentResponse);

            var prevStickyIconPositions = GetStickyWild(prevRestoredIconsCount, featureContext.PreviousResponse);

            // The current response's reel count converts both the current and the previous
            // indexes.
            var reelsCount = featureContext.CurrentResponse.ViewReels.Count;

            IconStickyPositionState[] stickyIconsPositionState = null;

            // Example: previous [3,7] and current [3,7,12] give 3 and 7 as Sticky and 12 as
            // TurnOn. If the current response has none, the previous positions are passed with a
            // null comparison array, so all of them become TurnOff. If both responses are empty,
            // the result is an empty array.
            if (currRestoredIconsCount > 0)
            {
                var currStickyIconPositions = GetStickyWild(currRestoredIconsCount, featureContext.CurrentResponse);
                stickyIconsPositionState = GetIconStickyPositionState(currStickyIconPositions, reelsCount, prevStickyIconPositions);
            }
            else
            {
                stickyIconsPositionState = GetIconStickyPositionState(prevStickyIconPositions, reelsCount, null);
            }

            return new StickyWildFeatureModelDto(stickyIconsPositionState);
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            // Safe only because the model DTO built above also implements IFeatureViewDto.
            return (IFeatureViewDto)featureModelDto;
        }

        private IconStickyPositionState[] GetIconStickyPositionState(int[] stickyIconPositions, int reelCount, int[] prevStickyIconPositions)
        {
            var result = new IconStickyPositionState[stickyIconPositions.Length];

            for (var i = 0; i < stickyIconPositions.Length; i++)
            {
                // The state is computed from the raw linear index, before the reel and line
                // conversion.
                var stickyState = GetStickyState(stickyIconPositions[i], prevStickyIconPositions);

                int reelIndex, lineIndex;
                LinearMatrixUtils.GetPositionFromLinearIndex(stickyIconPositions[i], reelCount, out reelIndex, out lineIndex);

                result[i] = new IconStickyPositionState(reelIndex, lineIndex, stickyState);
            }

            return result;
        }

        /// <summary>
        /// A null array signals the ending case and yields TurnOff. Otherwise, membership in the
        /// comparison array decides between Sticky and TurnOn.
        /// </summary>
        private StickyState GetStickyState(int stickyIconPosition, int[] stickyIconPositions)
        {
            if (stickyIconPositions == null)
            {
                return StickyState.TurnOff;
            }
            if (stickyIconPositions.Contains(stickyIconPosition))
            {
                return StickyState.Sticky;
            }
            return StickyState.TurnOn;
        }

        private int GetRestoredIconsCount(SpinResponseEx response)
        {
            if (!IsResponseContainsRestoredIconsIndexes(response)) return 0;
            return response.RestoredIconsIndexes.Length;
        }

        /// <summary>
        /// The indexes arrive as object values. Convert.ToInt32 throws on values that are not
        /// convertible, and it rounds fractional numbers to the nearest integer.
        /// </summary>
        private int[] GetStickyIcons(object[] restoredIconsIndexes)
        {
            var stickyIconsPositions = new int[restoredIconsIndexes.Length];
            for (var i = 0; i < stickyIconsPositions.Length; i++)
            {
                stickyIconsPositions[i] = Convert.ToInt32(restoredIconsIndexes[i]);
            }
            return stickyIconsPositions;
        }

        private int[] GetStickyWild(int stickyIconsCount, SpinResponseEx response)
        {
            // Returns an empty array for a zero count or an unusable response, so callers never
            // receive null.
            if (stickyIconsCount <= 0 || !IsResponseContainsRestoredIconsIndexes(response))
            {
                return Array<int>.Empty;
            }
            return GetStickyIcons(response.RestoredIconsIndexes);
        }

        /// <summary>
        /// Virtual, so a derived builder can change the condition that enables both counting and
        /// extraction.
        /// </summary>
        protected virtual bool IsResponseContainsRestoredIconsIndexes(SpinResponseEx response)
        {
            return response != null && response.RestoredIconsIndexes != null && response.RespinCount > 0;
        }
    }
}
