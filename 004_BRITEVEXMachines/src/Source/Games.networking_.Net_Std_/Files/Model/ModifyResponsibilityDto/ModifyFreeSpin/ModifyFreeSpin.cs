/*
 * Carries a free-spin change: a spin count, a mode id and three amounts, all fixed at
 * construction. It also implements the DTO-factory interface by returning itself, so an
 * already-built value can be passed wherever that factory is expected. ResponseModifier checks
 * which subclass it receives to decide whether the free spins are added, replaced or skipped.
 */
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Components.Composite.Contracts;

namespace BRITEVEX.Machines.Networking.Model
{
    public class ModifyFreeSpin : IModifyFreeSpinsDtoFactory
    {
        public readonly int Count;
        public readonly int ModeId;
        public readonly double InitialFsWinAmount;
        public readonly double FreeSpinsAmount;
        public readonly double ExternalGameFsAmount;

        public ModifyFreeSpin(int count, int modeId, double initialFsWinAmount, double freeSpinsAmount, double externalGameFsAmount = 0)
        {
            this.Count = count;
            this.ModeId = modeId;
            this.InitialFsWinAmount = initialFsWinAmount;
            this.FreeSpinsAmount = freeSpinsAmount;
            this.ExternalGameFsAmount = externalGameFsAmount;
        }

        /// <summary>
        /// Ignores all three responses and always returns this same instance.
        /// </summary>
        public ModifyFreeSpin CreateModifyFreeSpinsDto(CommonResponse bonusResponse, SpinResponseEx slotCurrentResponse, SpinResponseEx slotPreviousResponse)
        {
            return this;
        }
    }
}
