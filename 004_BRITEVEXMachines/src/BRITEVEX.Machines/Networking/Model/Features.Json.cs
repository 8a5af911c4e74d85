/*
 * Feature data holder: Jackpot starts as a new JackpotFeature, whose TokenId stays null until
 * something assigns it.
 */
using JetBrains.Annotations;

namespace BRITEVEX.Machines.Networking.Model
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class Features
    {
        public JackpotFeature Jackpot = new JackpotFeature();
    }

    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class JackpotFeature
    {
        public string TokenId;
    }
}
