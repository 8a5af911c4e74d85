/*
 * Re-exposes a CommonConstants feature identifier as the user target name.
 */
namespace BRITEVEX.Machines.Networking.Model
{
    public static class ServerTargetType
    {
        public const string USER = BRITEVEX.Machines.Slots.Games.Common.CommonConstants.FeatureType.User;
    }
}
