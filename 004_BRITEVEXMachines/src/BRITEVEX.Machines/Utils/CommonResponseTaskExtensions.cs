/*
 * Converts the shared API CommonResponse into the NRE model CommonResponse.
 * AsMachinesRequestResult awaits the task and wraps the converted value in a
 * MachinesRequestResult. ToNreModel assigns each field across, converting the numeric arrays and
 * the nested step history along the way.
 */
using System.Linq;
using System.Threading.Tasks;
using BRITEVEX.Machines.Networking.Common;
using SharedCommonResponse = BRITEVEX.Shared.API.Model.GameNRE.CommonResponse;
using NreCommonResponse = BRITEVEX.GameNRE.Model.CommonResponse;

namespace BRITEVEX.Machines.Utils
{
    public static class CommonResponseTaskExtensions
    {
        /// <summary>
        /// Exceptions from the awaited task propagate, and a null response is wrapped as a null
        /// model.
        /// </summary>
        public static async Task<MachinesRequestResult<NreCommonResponse>> AsMachinesRequestResult(this Task<SharedCommonResponse> task)
        {
            return new MachinesRequestResult<NreCommonResponse>(ToNreModel(await task));
        }

        public static NreCommonResponse ToNreModel(this SharedCommonResponse response)
        {
            if (response == null)
            {
                return null;
            }

            // bonusUniqueId is narrowed with a checked cast, so a value outside int range such as
            // 3,000,000,000 throws OverflowException instead of wrapping. icons, values and each
            // level of savedDataByLevels are cast element by element to long, and null arrays and
            // null levels stay null. bonus_step_history entries are converted recursively through
            // this same method.
            return new NreCommonResponse
            {
                IsOld = response.IsOld,
                bonusState = response.bonusState,
                bonusStateInt = response.bonusStateInt,
                bonusUniqueId = checked((int)response.bonusUniqueId),
                userSelection = response.userSelection,
                bonusMaxLevel = response.bonusMaxLevel,
                bonusRound = response.bonusRound,
                amount = response.amount,
                failsCount = response.failsCount,
                levelAmount = response.levelAmount,
                totalbet = response.totalbet,
                totalWin = response.totalWin,
                multiplayer = response.multiplayer,
                bonusWinSum = response.bonusWinSum,
                icons = response.icons?.Select(i => (long)i).ToArray(),
                bonusFinishType = response.bonusFinishType,
                jackpot = response.jackpot,
                bonusLevel = response.bonusLevel,
                replayBonusAvailable = response.replayBonusAvailable,
                values = response.values?.Select(v => (long)v).ToArray(),
                wilds = response.wilds,
                additionalIcons = response.additionalIcons,
                zIcons = response.zIcons,
                additionalValues = response.additionalValues,
                userChoices = response.userChoices,
                bonus_step_history = response.bonus_step_history?.Select(ToNreModel).ToArray(),
                savedDataByLevels = response.savedDataByLevels?.Select(level => level?.Select(v => (long)v).ToArray()).ToArray(),
                winType = response.winType,
                winningSet = response.winningSet,
                winTypes = response.winTypes,
                addInfo = response.addInfo
            };
        }
    }
}
