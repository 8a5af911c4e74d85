/*
 * Applies a ModifyResponseDto to a spin response in place, in a fixed order: free spins, then
 * feature triggers and states, then win amount, then the bonus flag, then the sticky reset. Null
 * parts and false flags are skipped. For free spins, the runtime subclass of the data decides
 * whether counts are skipped, replaced or added.
 */
using System;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Networking.Model
{
    public static class ResponseModifier
    {
        public static void Modify(this SpinResponseEx response, ModifyResponseDto modifyDto)
        {
            if (modifyDto.ModifyFreeSpinData != null)
                ModifyFreeSpin(response, modifyDto.ModifyFreeSpinData);
            if (modifyDto.ModifyFeatureData != null)
                ModifyFeatureState(response, modifyDto.ModifyFeatureData);
            if (modifyDto.ModifyWinAmountData != null)
                ModifyBonus(response, modifyDto.ModifyWinAmountData);
            if (modifyDto.ResetIsBonusOnExit)
                response.IsBonus = false;
            // The sticky reset runs last, so the re-initialization sees the already-modified free
            // spins, features and win.
            if (modifyDto.ResetSticky)
            {
                response.RestoredIconsIndexes = new object[] { };
                response.InitializateSpinResponse(response);
            }
        }

        private static void ModifyFreeSpin(SpinResponseEx response, ModifyFreeSpin data)
        {
            // Each subclass has its own handler; only a plain ModifyFreeSpin reaches the additive
            // default.
            if (data is SkipFreeSpins)
                SkipFreeSpins(response, data);
            else if (data is ReplaceFreeSpins)
                ReplaceFreeSpins(response, data);
            else
                AddFreeSpins(response, data);
        }

        private static void ReplaceFreeSpins(SpinResponseEx response, ModifyFreeSpin data)
        {
            // Example: with 5 spins left and data.Count 10, Count, FreeSpinsWon and TotalFreeSpins
            // all become 10, and FreeSpinsAmount is overwritten rather than summed.
            response.FreeSpins.Count = data.Count;
            response.FreeSpins.IsBegin = true;
            response.FreeSpinsWon = data.Count;
            response.InitialFsWinAmount = data.InitialFsWinAmount;
            response.TotalFreeSpins = data.Count;
            response.FreeSpinModeId = data.ModeId;
            response.FreeSpinsAmount = data.FreeSpinsAmount;
        }

        private static void AddFreeSpins(SpinResponseEx response, ModifyFreeSpin data)
        {
            // Example: with 5 spins left, TotalFreeSpins 8 and data.Count 10, Count becomes 15 and
            // TotalFreeSpins 18; InitialFsWinAmount and FreeSpinModeId are overwritten, not
            // summed.
            response.FreeSpins.Count += data.Count;
            response.FreeSpins.IsBegin = true;
            response.FreeSpinsWon += data.Count;
            response.InitialFsWinAmount = data.InitialFsWinAmount;
            response.TotalFreeSpins += data.Count;
            response.FreeSpinModeId = data.ModeId;
            response.FreeSpinsAmount += data.FreeSpinsAmount;
        }

        private static void SkipFreeSpins(SpinResponseEx response, ModifyFreeSpin data)
        {
            // TotalFreeSpins drops by the remaining count before that count is zeroed: a total of
            // 12 with 4 left becomes 8. FreeSpinsAmount still grows by the given amount.
            response.TotalFreeSpins -= response.FreeSpins.Count;
            response.FreeSpins.Count = 0;
            response.FreeSpins.IsBegin = false;
            response.FreeSpinsWon = 0;
            response.FreeSpinsAmount += data.FreeSpinsAmount;
        }

        private static void ModifyBonus(SpinResponseEx response, ModifyWinAmount data)
        {
            // Adds to the existing win; zero leaves it unchanged.
            response.WinAmount += data.WinAmount;
        }

        private static void ModifyFeatureState(SpinResponseEx response, ModifyFeature modifyFeature)
        {
            // Builds a new array holding the old triggers followed by the new ones, leaving both
            // source arrays untouched. Reading Length requires both arrays to be non-null.
            var nreFeaturesTriggers =
                new NreFeaturesTrigger[response.FeaturesTrigger.Length + modifyFeature.FeatureTriggers.Length];

            Array.Copy(response.FeaturesTrigger, nreFeaturesTriggers, response.FeaturesTrigger.Length);
            Array.Copy(modifyFeature.FeatureTriggers, 0, nreFeaturesTriggers, response.FeaturesTrigger.Length,
                modifyFeature.FeatureTriggers.Length);

            response.FeaturesTrigger = nreFeaturesTriggers;
            // States are replaced, not merged, unlike the triggers.
            response.FeatureStates = modifyFeature.FeatureStates;
        }
    }
}
