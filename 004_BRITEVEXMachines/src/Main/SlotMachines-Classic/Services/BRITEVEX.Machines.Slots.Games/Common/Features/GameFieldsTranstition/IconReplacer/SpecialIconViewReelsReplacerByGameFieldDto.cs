/*
 * Pairs a progress threshold with the reels that turn special once the progressive reaches it.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.GameFieldsTranstition.IconReplacer {
    public class SpecialIconViewReelsReplacerByGameFieldDto {
        public readonly int ProgressValue;
        public readonly int[] Reels;

        public SpecialIconViewReelsReplacerByGameFieldDto(int progressValue, int[] reels) {
            ProgressValue = progressValue;
            Reels = reels;
        }
    }
}
