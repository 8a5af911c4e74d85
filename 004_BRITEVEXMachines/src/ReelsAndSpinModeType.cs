/*
 * Value key pairing a reels mode with a spin mode id, where -1 marks the default reel set of that
 * mode. Equality and hashing use both fields, which lets it key the per-spin-mode reel cache.
 */
using System;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig
{
    public class ReelsAndSpinModeType: IEquatable<ReelsAndSpinModeType>
    {
        public static readonly ReelsAndSpinModeType DefaultRegularType = new ReelsAndSpinModeType(ReelsModeType.Regular, -1);
        public static readonly ReelsAndSpinModeType DefaultFreeSpinType = new ReelsAndSpinModeType(ReelsModeType.FreeSpin, -1);
        
        public readonly ReelsModeType ReelsModeType;
        public readonly int SpinMode;

        public ReelsAndSpinModeType(ReelsModeType reelsModeType, int spinMode)
        {
            ReelsModeType = reelsModeType;
            SpinMode = spinMode;
        }

        public static ReelsAndSpinModeType DefaultType(ReelsModeType reelsModeType)
        {
            return new ReelsAndSpinModeType(reelsModeType, -1);
        }

        public bool Equals(ReelsAndSpinModeType other)
        {
            return other.ReelsModeType == this.ReelsModeType && other.SpinMode == this.SpinMode;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ReelsAndSpinModeType))
            {
                return false;
            }

            var other = (ReelsAndSpinModeType) obj;
            return other.ReelsModeType == this.ReelsModeType && other.SpinMode == this.SpinMode;
        }

        public override int GetHashCode()
        {
            // Hashes the sum of the enum's integer value and SpinMode. Pairs with the same sum,
            // such as value 1 with spin 2 and value 2 with spin 1, share a hash, and Equals then
            // tells them apart.
            return ((ReelsModeType) ((int)ReelsModeType + SpinMode)).GetHashCode();
        }
    }
}
