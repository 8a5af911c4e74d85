/*
 * Carries the per-spin respin sound state from the data builder to the action source. It
 * implements both the model and view DTO interfaces, so the builder can return the same instance
 * as its view.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.RespinBackgroundSound
{
    internal class CashSlotRespinBackgroundSoundFeatureModelDto: IFeatureModelDto, IFeatureViewDto
    {
        public readonly bool IsFirstPlay;
        public readonly string PreviousSpinSoundName;
        public readonly string CurrentSpinSoundName;
        /// <summary>
        /// Copied from the response's respin-finished flag; the action source stops the looping
        /// sound only when this is true.
        /// </summary>
        public readonly bool IsRespinFeatureFinsih;
        public readonly bool WasFreeSpin;

        public CashSlotRespinBackgroundSoundFeatureModelDto(bool isFirstPlay, string previousSpinSoundName, string currentSpinSoundName, bool isRespinFeatureFinsih, bool wasFreeSpin)
        {
            IsFirstPlay = isFirstPlay;
            PreviousSpinSoundName = previousSpinSoundName;
            CurrentSpinSoundName = currentSpinSoundName;
            IsRespinFeatureFinsih = isRespinFeatureFinsih;
            WasFreeSpin = wasFreeSpin;
        }
    }
}
