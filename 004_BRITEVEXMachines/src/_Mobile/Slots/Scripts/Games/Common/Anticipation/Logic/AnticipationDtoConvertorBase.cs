/*
 * Default convertor from one low-level entry into an AnticipatorState. It copies the ids and the
 * entry, collects the response's target icons on the entry's reel, and then applies each raised
 * flag in a fixed order through virtual handlers that subclasses can override. The handlers write
 * the anticipator id into display channels or copy timing values from the config.
 */
using System.Linq;

using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic
{
    public class AnticipationDtoConvertorBase : IAnticipationDtoConvertor
    {
        public AnticipatorState Convert(AnticipationDtoConvertorContext context)
        {
            var state = new AnticipatorState();
            state.AnticipatorId = context.AnticipationId;
            state.GameFieldIndex = context.LowLevelDto.GameFieldIndex;
            state.ReelIndex = context.LowLevelDto.ReelIndex;
            state.LowLevelData = context.LowLevelDto;
            // Filled for every entry, whatever its flags.
            state.FeaturedIconInfos = CalculateFeaturedIconInfos(context);

            // Some common for all types
            if (context.LowLevelDto.IsIconAppeare)
            {
                HandleIconAppeared(state, context);
            }

            if (context.LowLevelDto.IsIconAppeareOnCurrentReel)
            {
                HandleIconAppearedOnCurrentReel(state, context);
            }

            if (context.LowLevelDto.IsAnticipationOnRestReel)
            {
                HandleAnticipationOnRestReel(state, context);
            }

            if (context.LowLevelDto.IsAnticipationOnNextReel)
            {
                HandleAnticipationOnNextReel(state, context);
            }

            // Deactivate runs last, so if both IsIconAppeare and IsDeactivate are set, Background
            // and Foreground end at -1 while SoundStopReel keeps the id.
            if (context.LowLevelDto.IsDeactivate)
            {
                HandleDeactivate(state, context);
            }

            return state;
        }

        protected virtual void HandleIconAppeared(AnticipatorState state, AnticipationDtoConvertorContext context)
        {
            state.Background = context.AnticipationId;
            state.Foreground = context.AnticipationId;
            state.SoundStopReel = context.AnticipationId;
        }

        protected virtual void HandleIconAppearedOnCurrentReel(AnticipatorState state, AnticipationDtoConvertorContext context)
        {
            state.StoppedIconAnim = context.AnticipationId;
        }

        protected virtual void HandleAnticipationOnRestReel(AnticipatorState state, AnticipationDtoConvertorContext context)
        {
            state.Sound = context.AnticipationId;
            // SpinSpeed comes from the config, not from the low-level data.
            state.Speed = context.Config.SpinSpeed;
        }

        protected virtual void HandleAnticipationOnNextReel(AnticipatorState state, AnticipationDtoConvertorContext context)
        {
            state.AdditionalTimeInContinuous = context.Config.AdditionalTimeInContinuous;
            state.AnticipationAccelerateTime = context.Config.AnticipationAccelerateTime;
            state.Highlight = context.AnticipationId;
        }

        protected virtual void HandleDeactivate(AnticipatorState state, AnticipationDtoConvertorContext context)
        {
            // -1 is the "none" value that the background presenter checks before showing or
            // hiding.
            state.Background = -1;
            state.Foreground = -1;
        }

        /// <summary>
        /// Filters by reel index only, not by game field. The result is an empty array when no
        /// target icon lies on that reel.
        /// </summary>
        private static ReelLinePositionIconInfo[] CalculateFeaturedIconInfos(AnticipationDtoConvertorContext context)
        {
            var reelIndex = context.LowLevelDto.ReelIndex;
            var targetsIconsId = context.Config.TargetIconIds;

            return context.Response.Icons
                .Where(icon => icon.ReelIndex == reelIndex)
                .Where(icon => targetsIconsId.Contains(icon.IconId))
                .ToArray();
        }
    }
}
