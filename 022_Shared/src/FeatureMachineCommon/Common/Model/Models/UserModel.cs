using System;

namespace BRITEVEX.FeatureMachineCommon.Common.Model.Models
{
    /// <summary>
    /// Immutable model describing state of the user.
    /// </summary>
    public class UserModel
    {
        public readonly Int32 Spins;
        public readonly Int32 MultiSpinCount;

        public UserModel(Int32 spins, int multiSpinCount)
        {
            Spins = spins;
            MultiSpinCount = multiSpinCount;
        }
    }
}
