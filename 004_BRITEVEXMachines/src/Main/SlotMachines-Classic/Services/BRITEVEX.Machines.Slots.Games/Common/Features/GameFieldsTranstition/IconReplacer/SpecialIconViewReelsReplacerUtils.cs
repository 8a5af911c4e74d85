/*
 * Returns no reels when the next spin is regular, otherwise the reels of the last mapping entry
 * whose threshold the progress has reached.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.GameFieldsTranstition.IconReplacer {
    public static class SpecialIconViewReelsReplacerUtils {
        public static int[] GetSpecialReels(SpinResponseEx spinResponse, SpecialIconViewReelsReplacerByGameFieldDto[] fakeSpecialReelsMapping, int progressiveId) {
            if (spinResponse.Spin.NextSpinWillBeRegular) {
                return new int[0];
            }

            int currentPrValue = spinResponse.Progressive.GetProgressState(progressiveId);
            // Scanning from the end assumes ascending ProgressValue order. For example, thresholds
            // 0, 10 and 20 with progress 15 give the 10 entry, and progress below all thresholds
            // gives none.
            for (int i = fakeSpecialReelsMapping.Length - 1; i >= 0; i--) {
                if (currentPrValue >= fakeSpecialReelsMapping[i].ProgressValue) {
                    return fakeSpecialReelsMapping[i].Reels;
                }
            }
            return new int[0];
        }
    }
}
