namespace BRITEVEX.Machines.Networking.Model
{
    // The target types the server gives a feature trigger (NreFeaturesTrigger.TargetType): what the user is awarded.
    public static class ServerTargetType
    {
        public const string USER = BRITEVEX.Machines.Slots.Games.Common.CommonConstants.FeatureType.User;
    }
}
